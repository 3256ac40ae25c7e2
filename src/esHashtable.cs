/*
 * Extends Hashtable with typed reads, writes that ignore nulls, deep copy and indented debug
 * printing. It also declares table-style queries over rows, columns, types and ordering, whose
 * base versions mostly return null or -1 so that a subclass such as esSheetHashtable can override
 * them. Values are read through convert<T>, which turns primitive and string values into T with
 * Convert and casts other objects directly. The row queries here treat each value as a row
 * esHashtable keyed by column id, and the two-key get composes two single-key gets.
 */
using System.Collections;
using System;

using UnityEngine;

namespace dorneRen
{
    public class esHashtable : Hashtable
    {

        public virtual T get<T>(string key)
        {
            // A null or absent key gives default(T), so a missing number reads as 0 and a missing
            // object as null. Callers cannot tell an absent key from a stored zero.
            if(null == key || false == ContainsKey(key)) return default(T);

            return convert<T>(this[key]);
        }

        public virtual T get<T>(string rowId, string colId)
        {
            var value = default(T);

            // The value under rowId must be an esHashtable, or convert's direct cast throws. An
            // absent row yields default(T).
            esHashtable row = get<esHashtable>(rowId);
            if(null == row) return value;

            return row.get<T>(colId);
        }

        public T convert<T>(object value)
        {
            var result = default(T);

            // For null the type code is Empty, and for DBNull it is DBNull; both leave default(T).
            var tc = Convert.GetTypeCode(value);
            switch(tc)
            {
                case TypeCode.Object:
                    {
                        // Non-primitive values such as tables and lists are cast as they are,
                        // which throws InvalidCastException if T does not match.
                        result = (T)value;
                    }
                    break;
                case TypeCode.Empty:
                    break;
                case TypeCode.DBNull:
                    break;
                default:
                    // Primitives and strings go through Convert.ChangeType using T's type code.
                    // For example, the string "12" read as int gives 12. For T of object the value
                    // comes back unchanged, and for an enum T the type code of its underlying
                    // integer type is used.
                    result = (T)Convert.ChangeType(value, Type.GetTypeCode(typeof(T)));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Inserts or overwrites. A null key or a null value is silently ignored, so a key can
        /// never be set to null here and keeps its old value.
        /// </summary>
        public void add(object k, object v)
        {
            if(null == k || null == v) return;

            if(ContainsKey(k)) this[k] = v;
            else Add(k, v);
        }

        /// <summary>
        /// Gives the same result as add, with the two branches in reverse order.
        /// </summary>
        public void set(object k, object v)
        {
            if(null == k || null == v) return;

            if(false == ContainsKey(k)) Add(k, v);
            else this[k] = v;
        }

        public virtual object[] getTypes()
        {
            return null;
        }

        public virtual ArrayList getTypeList()
        {
            object[] types = getTypes();
            // An empty or missing type array becomes null, not an empty list.
            if(null == types || types.Length <= 0) return null;

            return new ArrayList(types);
        }

        public virtual int getRowCount()
        {
            return Count;
        }

        public virtual int getRowCount(string categoryColId, object categoryValue)
        {
            int count = 0;

            foreach(DictionaryEntry entry in this)
            {
                // Every value must be an esHashtable and categoryValue must be non-null; otherwise
                // the cast or the Equals call throws.
                esHashtable row = (esHashtable)entry.Value;
                object value = row.get<object>(categoryColId);
                // Equals is type-sensitive, so an int category never matches a stored long or a
                // string holding the same number.
                if(categoryValue.Equals(value)) count++;
            }

            return count;
        }

        public virtual ArrayList getRowKeyList()
        {
            ArrayList list = new ArrayList();

            foreach(DictionaryEntry entry in this)
            {
                // Keys are turned into strings whatever their stored type. Their order follows the
                // table's hashing, not the order of insertion.
                list.Add(entry.Key.ToString());
            }

            return list;
        }

        public virtual ArrayList getRowKeyList(string categoryColId, object categoryValue)
        {
            ArrayList list = new ArrayList();

            foreach(DictionaryEntry entry in this)
            {
                esHashtable row = (esHashtable)entry.Value;
                object value = row.get<object>(categoryColId);
                if(categoryValue.Equals(value)) list.Add(entry.Key.ToString());
            }

            return list;
        }

        public virtual ArrayList getRowKeyListOrder(string orderColId, bool asc)
        {
            return null;
        }

        public virtual ArrayList getRowKeyListOrder(string categoryColId, object categoryValue, string orderColId, bool asc)
        {
            return null;
        }

        public virtual string[] getColumnKeys()
        {
            return null;
        }

        public virtual ArrayList getColumnKeyList()
        {
            string[] columns = getColumnKeys();
            if(null == columns || columns.Length <= 0) return null;

            return new ArrayList(columns);
        }

        public virtual string getColumnKey(int index)
        {
            return null;
        }

        public virtual int getColumnIndex(string colId)
        {
            return -1;
        }

        public virtual esHashtable getCells()
        {
            return null;
        }

        public virtual esHashtable getHeader()
        {
            return null;
        }

        public virtual esHashtable getTypes(esHashtable header)
        {
            return null;
        }

        public virtual esHashtable getKeys(esHashtable header)
        {
            return null;
        }

        public virtual ArrayList getRow(string rowId)
        {
            return null;
        }

        public void deepCopy(out esHashtable dst)
        {
            // The copy has the same runtime type as this instance, so a sheet table stays an
            // esSheetHashtable.
            dst = (esHashtable)copyValue(this);
        }

        private static object copyValue(object value)
        {
            Hashtable table = value as Hashtable;
            if(null != table)
            {
                // Nested tables are recreated from their runtime type, which therefore needs a
                // public parameterless constructor. Keys are shared, not copied.
                Hashtable tableCopy = (Hashtable)Activator.CreateInstance(table.GetType());
                foreach(DictionaryEntry entry in table)
                {
                    tableCopy[entry.Key] = copyValue(entry.Value);
                }
                return tableCopy;
            }

            ArrayList list = value as ArrayList;
            if(null != list)
            {
                ArrayList listCopy = new ArrayList(list.Count);
                foreach(object each in list)
                {
                    listCopy.Add(copyValue(each));
                }
                return listCopy;
            }

            // Anything other than a Hashtable or an ArrayList, including strings and other
            // reference objects, is shared by reference with the source.
            return value;
        }

        public void printTable(string message)
        {
            if(!string.IsNullOrEmpty(message)) Debug.Log(message);

            int step = 0;
            printTable(this, ref step);
        }

        public void printTable(Hashtable table, ref int step)
        {
            bool start = false;
            // Only the outermost call, entered with step 0, prints the START and END markers.
            if(step == 0)
            {
                start = true;
                Debug.Log("--------------------- START");
            }

            string blank = "";

            for(int i = 0; i < step; i++)
            {
                blank += " ";
            }
            // Each nesting level adds four spaces. step is reduced again before returning, so
            // entries at the same level print at the same depth.
            step += 4;

            foreach(DictionaryEntry entry in table)
            {
                Debug.Log(string.Format("{0}{1}={2} : {3}", blank, entry.Key, entry.Value, entry.Value.GetType().ToString()));

                // The type checks are exact, so other Hashtable or ArrayList subclasses print on
                // one line without recursion.
                if(entry.Value.GetType() == typeof(Hashtable)
                    || entry.Value.GetType() == typeof(esHashtable)
                    || entry.Value.GetType() == typeof(esSheetHashtable))
                {
                    printTable((Hashtable)entry.Value, ref step);
                }
                else if(entry.Value.GetType() == typeof(ArrayList))
                {
                    printArray((ArrayList)entry.Value, ref step);
                }
            }
            step -= 4;

            if(start) Debug.Log("--------------------- END");
        }

        public void printArray(ArrayList list, ref int step)
        {
            string blank = "";

            for(int i = 0; i < step; i++)
            {
                blank += " ";
            }
            step += 4;

            foreach(object each in list)
            {
                // Null items are skipped, since GetType cannot be called on them.
                if(null == each) continue;

                Debug.Log(string.Format("{0}{1}={2}", blank, each, each.GetType().ToString()));

                if(each.GetType() == typeof(Hashtable)
                    || each.GetType() == typeof(esHashtable)
                    || each.GetType() == typeof(esSheetHashtable))
                {
                    printTable((Hashtable)each, ref step);
                }
                else if(each.GetType() == typeof(ArrayList))
                {
                    printArray((ArrayList)each, ref step);
                }
            }
            step -= 4;
        }
    }
}
