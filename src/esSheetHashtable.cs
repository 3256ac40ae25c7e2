/*
 * Reads a sheet stored as nested tables. Under "header", an "id" table maps column ids to column
 * indexes and a "type" table maps index strings to column types, while "cell" maps each row id to
 * an ArrayList of cell values in column order. Lookups turn a column id into an index through the
 * header and then index into the row lists. Filtering compares cells with equalsValue, and
 * ordering sorts row keys by the values of one column. Most queries return null or 0 when the
 * header, the cell table or the column is missing.
 */
using UnityEngine;

using System.Collections;

namespace dorneRen
{
    public class esSheetHashtable : esHashtable
    {

        public const string HEADER_KEY = "header";
        public const string HEADER_VER_KEY = "ver";
        public const string HEADER_ID_KEY = "id";
        public const string HEADER_TYPE_KEY = "type";
        public const string CELL_KEY = "cell";

        public override T get<T>(string rowId, string colId)
        {
            var value = default(T);

            ArrayList row = getRow(rowId);
            if(null == row || row.Count <= 0) return value;

            // For example, with header id {"hp":2} and cell {"r1":[a,b,"40"]}, get<int>("r1","hp")
            // reads index 2 and converts "40" to 40. A short row or an unknown column gives
            // default(T).
            var idx = getColumnIndex(colId);
            if(idx < 0 || idx >= row.Count) return value;

            return convert<T>(row[idx]);
        }

        public override object[] getTypes()
        {
            var entries = getTypes(null);
            if(null == entries || entries.Count <= 0) return null;

            var idxs = new int[entries.Count];
            var types = new object[entries.Count];

            var idx = 0;
            foreach(DictionaryEntry entry in entries)
            {
                // Type keys must be integer strings, or int.Parse throws. Sorting by them puts the
                // types in column order: for example, {"1":B,"0":A} gives [A,B].
                idxs[idx] = int.Parse(entry.Key.ToString());
                types[idx] = entry.Value;
                idx++;
            }

            System.Array.Sort(idxs, types);

            return types;
        }

        public override int getRowCount()
        {
            // Counts the rows in the cell table, not the entries of this table itself.
            var rows = getCells();
            if(null == rows || rows.Count <= 0) return 0;

            return rows.Count;
        }

        public override int getRowCount(string categoryColId, object categoryValue)
        {
            var rows = getCells();
            if(null == rows || rows.Count <= 0) return 0;

            var colIdx = getColumnIndex(categoryColId);
            if(colIdx < 0) return 0;

            var count = 0;
            foreach(DictionaryEntry entry in rows)
            {
                var row = (ArrayList)entry.Value;
                // Rows too short to hold the column are skipped.
                if(null == row || row.Count <= colIdx) continue;

                //int, enum이 존재하기 때문에 적합한 비교 형식이 필요
                var value = convert<object>(row[colIdx]);
                // convert<object> leaves the cell as stored except that DBNull becomes null, so
                // the decision rests on equalsValue.
                if(!equalsValue(categoryValue, value)) continue;

                count++;
            }

            return count;
        }

        public override ArrayList getRowKeyList(string categoryColId, object categoryValue)
        {
            var rows = getCells();
            // Unlike the base class, returns null rather than an empty list when there are no
            // cells or the column is unknown. A valid column with no matches still gives an empty
            // list.
            if(null == rows || rows.Count <= 0) return null;

            var colIdx = getColumnIndex(categoryColId);
            if(colIdx < 0) return null;

            var keys = new ArrayList();
            foreach(DictionaryEntry entry in rows)
            {
                var row = (ArrayList)entry.Value;
                if(null == row || row.Count <= colIdx) continue;

                //int, enum이 존재하기 때문에 적합한 비교 형식이 필요
                var value = convert<object>(row[colIdx]);
                if(!equalsValue(categoryValue, value)) continue;

                keys.Add(entry.Key.ToString());
            }

            return keys;
        }

        public override ArrayList getRowKeyListOrder(string orderColId, bool asc)
        {
            var rows = getCells();
            if(null == rows || rows.Count <= 0) return null;

            var colIdx = getColumnIndex(orderColId);
            if(colIdx < 0) return null;

            var orders = new esHashtable();
            foreach(DictionaryEntry entry in rows)
            {
                var row = (ArrayList)entry.Value;
                if(null == row || row.Count <= colIdx) continue;
                // orders.add ignores null cells, so rows with an empty sort cell drop out of the
                // result. Row keys are stored as strings.
                orders.add(entry.Key.ToString(), row[colIdx]);
            }

            var rowKeys = new string[orders.Count];
            // Hashtable's Keys and Values enumerate in the same order, so index i of rowKeys and
            // of orderValues belongs to the same row.
            orders.Keys.CopyTo(rowKeys, 0);
            var orderValues = new object[orders.Count];
            orders.Values.CopyTo(orderValues, 0);

            // Sorts the values and moves each key along with its value. The values must be
            // comparable with each other, such as all ints, or Sort throws. Example: a=3, b=1, c=2
            // gives [b,c,a], and descending order reverses this to [a,c,b]. Ties keep no defined
            // order.
            System.Array.Sort(orderValues, rowKeys);

            if(false == asc) System.Array.Reverse(rowKeys);
            return new ArrayList(rowKeys);
        }

        public override ArrayList getRowKeyListOrder(string categoryColId, object categoryValue, string orderColId, bool asc)
        {
            var rows = getCells();
            if(null == rows || rows.Count <= 0) return null;

            var cidx = getColumnIndex(categoryColId);
            if(cidx < 0) return null;

            var oidx = getColumnIndex(orderColId);
            if(oidx < 0) return null;

            var orders = new esHashtable();
            foreach(DictionaryEntry entry in rows)
            {
                var row = (ArrayList)entry.Value;
                // A row must reach both the category column and the order column to be considered.
                if(null == row || row.Count <= cidx || row.Count <= oidx) continue;

                //int, enum이 존재하기 때문에 적합한 비교 형식이 필요
                var value = convert<object>(row[cidx]);
                if(!equalsValue(categoryValue, value)) continue;

                orders.add(entry.Key.ToString(), row[oidx]);
            }

            var rowKeys = new string[orders.Count];
            orders.Keys.CopyTo(rowKeys, 0);
            var orderValues = new object[orders.Count];
            orders.Values.CopyTo(orderValues, 0);

            System.Array.Sort(orderValues, rowKeys);

            if(false == asc) System.Array.Reverse(rowKeys);
            return new ArrayList(rowKeys);
        }

        private bool equalsValue(object value1, object value2)
        {
            // Two nulls match; a single null does not.
            if(null == value1 && null == value2) return true;
            if(null == value1 || null == value2) return false;
            if(value1.Equals(value2)) return true;
            // Falls back to comparing text, so an int 3 matches a stored string "3", and an enum
            // matches a string holding its name.
            return value1.ToString() == value2.ToString();
        }

        public override ArrayList getRowKeyList()
        {
            var rows = getCells();
            if(null == rows || rows.Count <= 0) return null;

            var keys = new ArrayList();
            foreach(DictionaryEntry entry in rows)
            {
                keys.Add(entry.Key.ToString());
            }

            return keys;
        }

        public override string[] getColumnKeys()
        {
            var idEntries = getKeys(null);
            if(null == idEntries || idEntries.Count <= 0) return null;

            var colIds = new string[idEntries.Count];
            idEntries.Keys.CopyTo(colIds, 0);

            var idxs = new object[idEntries.Count];
            idEntries.Values.CopyTo(idxs, 0);

            // Sorts column ids by their index values: for example, {"name":1,"id":0} gives
            // [id,name]. The indexes must all be of one comparable type.
            System.Array.Sort(idxs, colIds);

            return colIds;
        }

        public override string getColumnKey(int index)
        {
            var idEntries = getKeys(null);
            if(null == idEntries || idEntries.Count <= 0) return null;

            foreach(DictionaryEntry entry in idEntries)
            {
                // Indexes are compared after parsing their text, so they may be stored as numbers
                // or as numeric strings; a non-numeric value throws.
                if(index == int.Parse(entry.Value.ToString()))
                {
                    return entry.Key.ToString();
                }
            }

            return null;
        }

        public override int getColumnIndex(string colId)
        {
            // A null or empty colId and a missing header both give -1, the same result as an
            // unknown column.
            if(string.IsNullOrEmpty(colId)) return -1;
            var idEntries = getKeys(null);
            if(null == idEntries || idEntries.Count <= 0) return -1;

            if(!idEntries.ContainsKey(colId)) return -1;

            // get<int> converts a string index such as "2" to 2.
            var idx = idEntries.get<int>(colId);
            return idx;
        }

        public override esHashtable getCells()
        {
            return get<esHashtable>(CELL_KEY);
        }

        public override esHashtable getHeader()
        {
            return get<esHashtable>(HEADER_KEY);
        }

        public override esHashtable getTypes(esHashtable header)
        {
            // A null header means this sheet's own header is read.
            if(null == header) header = getHeader();
            if(null == header) return null;
            return header.get<esHashtable>(HEADER_TYPE_KEY);
        }

        public override esHashtable getKeys(esHashtable header)
        {
            if(null == header) header = getHeader();
            if(null == header) return null;
            return header.get<esHashtable>(HEADER_ID_KEY);
        }

        public override ArrayList getRow(string rowId)
        {
            if(string.IsNullOrEmpty(rowId)) return null;

            esHashtable rows = getCells();
            if(null == rows || rows.Count <= 0) return null;

            if(!rows.ContainsKey(rowId)) return null;

            // The stored row must be an ArrayList, or the cast inside convert throws.
            ArrayList row = rows.get<ArrayList>(rowId);
            return row;
        }
    }
}
