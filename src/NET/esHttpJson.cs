/*
 * Decodes a successful reply body as JSON, returning null for an empty body.
 */
using UnityEngine;

namespace dorneRen.NET
{
public class esHttpJson : esHttpRequest 
{
	protected override object processData (string data, Texture2D tex)
	{
		if(string.IsNullOrEmpty(data)) return null;
		return JSON2.JsonDecode(data);
	}
}
}
