/*
 * Keeps one backend request's base address, sub-path, parameters and files on its own game object
 * and reports the outcome through eSuccess or eFail. request() checks that a URL can be built, resets
 * _waitTime and starts the transfer, which Update() follows until it is done or _timeOut passes.
 * requestResult is the single exit: it turns a result code into an event and
 * then removes the object. Outside the editor the object is removed at once. In the editor it is
 * removed at once only with auto-detach; otherwise an esTimer destroys it after _autoDetachTime,
 * so its debug fields can still be inspected.
 */
using UnityEngine;
using System.Collections.Generic;


namespace dorneRen.NET
{
public class esHttpRequest : MonoBehaviour
{
	public delegate void onSuccess(object data);
	public delegate void onFail(esHttpConstans.eHttpError error, string message);
	public event onSuccess eSuccess;
	public event onFail eFail;

	[SerializeField] private List<esHttpConstans.esHttpParam> _parameters = new List<esHttpConstans.esHttpParam>();
	[SerializeField] private List<esHttpConstans.esHttpParam> _files = new List<esHttpConstans.esHttpParam>();
	public List<esHttpConstans.esHttpParam> parameters { get { return _parameters; } }
	public List<esHttpConstans.esHttpParam> files { get { return _files; } }

	[SerializeField] private float _timeOut = 300f;
	private float _autoDetachTime = 60f;

	public float timeOut   
	{ 
		get { return _timeOut; } 
		set { _timeOut = value; } 
	}

	[SerializeField] private esHttpConstans.eMethod _method;
	public esHttpConstans.eMethod method   
	{ 
		get { return _method; } 
		set { _method = value; } 
	}

	[SerializeField] private string _mainUrl;
	public string mainUrl 
	{ 
		get { return _mainUrl; } 
		set { _mainUrl = value; } 
	}

	[SerializeField] private string _subUrl;
	public string subUrl
	{ 
		get { return _subUrl; } 
		set { _subUrl = value; } 
	}

	private bool _autoDetach = false;

	[SerializeField] private bool _useDebug = false;
	public bool useDebug
	{
		get { return _useDebug; }
		set { _useDebug = value; }
	}
	

	
	public float _waitTime = 0;
	public esHttpConstans.eHttpError _errorCode;
	public string _errorMsg;
	public string _responseData;





	private WWW _www = null;

	void Update()
	{
		if(_www == null) return;
		WWW www = _www;
		_waitTime += Time.deltaTime;
		if(www.isDone)
		{
			_www = null;
			if(string.IsNullOrEmpty(www.error)) requestResult(www.text, www.texture, esHttpConstans.eHttpError.SUCCESS, null);
			else requestResult(www.text, null, esHttpConstans.eHttpError.FAIL, www.error);
		}
		else if(_waitTime > _timeOut)
		{
			_www = null;
			www.Dispose();
			requestResult(null, null, esHttpConstans.eHttpError.TIME_OUT, getRequestUrl());
		}
	}

	/// <summary>
	/// Joins the two parts with no separator, so the slash must be in one of them: "api/" plus
	/// "login" gives "api/login". An empty sub-path returns the base as is, which may be null.
	/// </summary>
	public string getRequestUrl()
	{
		if(string.IsNullOrEmpty(_subUrl)) return _mainUrl;
		return _mainUrl + _subUrl;
	}

	public string getParamValue(string k)
	{
		if(string.IsNullOrEmpty(k)) return null;
		foreach(esHttpConstans.esHttpParam d in _parameters)
		{
			if(k.Equals(d.key)) return d.data;
		}
		return null;
	}

	/// <summary>
	/// Keeps keys unique. An empty key or value is refused, and an existing key has its value
	/// replaced in the list's own entry. Only a new key is appended, so adding "id"="1" and then
	/// "id"="2" leaves one entry holding "2".
	/// </summary>
	public bool addParams(string k, string v)
	{
		if(string.IsNullOrEmpty(k) || string.IsNullOrEmpty(v)) return false;

		foreach(esHttpConstans.esHttpParam d in _parameters)
		{
			if(k.Equals(d.key)) 
			{
				d.key = k;
				d.data = v;
				return true;
			}
		}

		esHttpConstans.esHttpParam nd = new esHttpConstans.esHttpParam();
		nd.key = k;
		nd.data = v;
		_parameters.Add(nd);
		return true;
	}

	/// <summary>
	/// Overwrites the entry at index without checking the new key against the others, so two
	/// entries can end up with one key; getParamValue then returns the first.
	/// </summary>
	public bool updateParameter(int index, string k, string v)
	{
		if(string.IsNullOrEmpty(k) || string.IsNullOrEmpty(v)) return false;
		if(index >= _parameters.Count) return false;
		esHttpConstans.esHttpParam d = _parameters[index];
		d.key = k;
		d.data = v;
		return true;
	}

	public bool removeParameter(int index)
	{
		if(index >= _parameters.Count) return false;
		_parameters.RemoveAt(index);
		return true;
	}


	public bool addFileStream(string k, string v)
	{
		if(string.IsNullOrEmpty(k) || string.IsNullOrEmpty(v)) return false;

		foreach(esHttpConstans.esHttpParam d in _files)
		{
			if(k.Equals(d.key)) 
			{
				d.key = k;
				d.data = v;
				return true;
			}
		}

		esHttpConstans.esHttpParam nd = new esHttpConstans.esHttpParam();
		nd.key = k;
		nd.data = v;
		_files.Add(nd);
		return true;
	}

	/// <summary>
	/// Returns false after reporting INVALID through requestResult, so a failed check also fires
	/// eFail and removes the object.
	/// </summary>
	public bool request()
	{
		string url = getRequestUrl();
		if(string.IsNullOrEmpty(url)) 
		{
			requestResult(null, null, esHttpConstans.eHttpError.INVALID, "Check url and parameters!");
			return false;
		}

		_waitTime = 0;
		if(_method == esHttpConstans.eMethod.GET)
		{
			_www = new WWW(esHttpConstans.makeUrl(url, getAppendKeyValue()));
			return true;
		}

		WWWForm form = new WWWForm();
		foreach(esHttpConstans.esHttpParam d in _parameters) form.AddField(d.key, d.data);
		foreach(esHttpConstans.esHttpParam d in _files) form.AddBinaryData(d.key, System.IO.File.ReadAllBytes(d.data), System.IO.Path.GetFileName(d.data));
		_www = new WWW(url, form);
		return true;
	}

	public string getAppendKeyValue()
	{
		return esHttpConstans.makeParams(_parameters);
	}


	/// <summary>
	/// Hook for subclasses to turn the raw body into the object passed to eSuccess; the base
	/// version passes the string through and ignores tex.
	/// </summary>
	protected virtual object processData(string data, Texture2D tex)
	{
		return data;
	}

	/// <summary>
	/// Each listed result code fires exactly one event; a code not listed fires none but still
	/// leads to removal below.
	/// </summary>
	public void requestResult(string data, Texture2D tex, esHttpConstans.eHttpError error, string message)
	{
		if(_useDebug)
		{
			_errorCode = error;
			_errorMsg = message;
			if(!string.IsNullOrEmpty(data))
			{
				_responseData = (data);
			}
			else _responseData = "";
		}
		switch(error)
		{
			case esHttpConstans.eHttpError.SUCCESS:
				if(eSuccess != null) eSuccess( processData(data, tex) );
				break;
			case esHttpConstans.eHttpError.FAIL:
				Debug.LogWarning(string.Format("[{0}]Error: {1}", this.gameObject.name, message));
				if(eFail != null) eFail(error, message);
				break;
			case esHttpConstans.eHttpError.TIME_OUT:
				Debug.LogWarning(string.Format("[{0}]Time out.....", this.gameObject.name));
				if(eFail != null) eFail(error, message);
				break;
			case esHttpConstans.eHttpError.INVALID:
				Debug.LogWarning(string.Format("[{0}]Invalid url or parameter.....", this.gameObject.name));
				if(eFail != null) eFail(error, message);
				break;
		}

		// The object may already be destroyed after this, so callers must not use it once
		// requestResult returns.
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if(_autoDetach)
			{
				detachHttpObject();
			}
			else createTimer();
		}
		else detachHttpObject();
	}

	private void setAutoDetach(bool auto)
	{
		_autoDetach = auto;
	}

	/// <summary>
	/// Does nothing when the delay is not positive or a timer already exists, so repeated results
	/// never stack timers.
	/// </summary>
	public void createTimer()
	{
		if(_autoDetachTime <= 0) return;
		esTimer timer = this.gameObject.GetComponent<esTimer>();
		if(timer != null) return;
		timer = this.gameObject.AddComponent<esTimer>();
		// The callback is bound by name, so this string must match onDetachTimer.
		timer.delegator.setDelegate(this, "onDetachTimer");
		timer.startTimer(_autoDetachTime);
	}

	public void onDetachTimer(esTimer timer)
	{
		detachHttpObject();
	}

	public static T attachHttpObject<T>(GameObject root, string name, bool autoDetach) where T : esHttpRequest
	{
		GameObject httpObj = new GameObject(name);
		if(root != null) httpObj.transform.parent = root.transform;
		T pT = httpObj.AddComponent<T>();
		pT.setAutoDetach(autoDetach);
		return pT;
	}

	protected void detachHttpObject()
	{
		if(this.gameObject == null) return;
		DestroyImmediate(this.gameObject);
	}

}
}
