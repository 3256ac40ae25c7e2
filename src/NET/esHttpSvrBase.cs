/*
 * Base for a service component that spawns request objects as its children and routes their
 * outcome back. request<T> names the child from _uniqueName, turns debug on only in the editor,
 * and hands the child to request(obj). Subclasses override request(obj) and usually finish through
 * execute, which sets the URL and starts the request. The child's eSuccess and eFail are wired to
 * successHttp and failHttp, which call overridable hooks. Failures also reach the serialized fail
 * delegate and eHttpFail as one formatted string.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace dorneRen.NET
{
public class esHttpSvrBase : MonoBehaviour
{
	public delegate void onHttpFail(string message);
	public event onHttpFail eHttpFail;

	[SerializeField] protected string _uniqueName;
	public string uniqueName 
	{ 
		get { return _uniqueName; } 
		set { _uniqueName = value; } 
	}

	protected bool _enableUniqueName = true;
	public bool enableUniqueName { get { return _enableUniqueName; } }

	[SerializeField] protected esDelegate _successDelegate = new esDelegate();
	[SerializeField] protected esDelegate _failDelegate = new esDelegate();
	public esDelegate successDelegate { get { return _successDelegate; } }
	public esDelegate failDelegate { get { return _failDelegate; } }

	



	
	public virtual void initialize()
	{
	}


	/// <summary>
	/// Takes the timeout from the first esHttpApp under the root, or 30 if none is found. Values
	/// below 1 are skipped, so an app timeout of 0.5 leaves the request's own 300.
	/// </summary>
	protected T createHttpObject<T>(string name, bool autoDetach) where T : esHttpRequest
	{
		float timeOut = 30f;
		esHttpApp httpApp = getHttpApp<esHttpApp>();
		if(httpApp != null)
		{
			timeOut = httpApp.timeOut;
		}
		T httpRequestObj = esHttpRequest.attachHttpObject<T>(this.gameObject, name, autoDetach);
		if(httpRequestObj == null)
		{
			return null;
		}

		if(timeOut >= 1.0f) httpRequestObj.timeOut = timeOut;
		httpRequestObj.eSuccess += successHttp;
		httpRequestObj.eFail += failHttp;
		return httpRequestObj;
	}

	/// <summary>
	/// Returns false if obj is null or its URL check fails; in the second case obj.request() has
	/// already reported INVALID and removed obj.
	/// </summary>
	protected virtual bool execute(esHttpRequest obj, string subUrl)
	{
		if(obj == null) return false;
		obj.mainUrl = getMainUrl();
		obj.subUrl = subUrl;
		if(!obj.request()) return false;
		return true;
	}

	/// <summary>
	/// Searches the whole hierarchy under the topmost parent, this object included, and takes the
	/// first match.
	/// </summary>
	protected T getHttpApp<T>() where T : esHttpApp
	{
		GameObject rootObj = this.transform.root.gameObject;
		if(rootObj == null)
		{
			Debug.LogWarning("Not found root game object.("+this.gameObject.name+")");
			return null;
		}
		return rootObj.GetComponentInChildren<T>();
	}

	public void successHttp(object data)
	{
		onSuccessHttp(data);
	}

	public virtual void onSuccessHttp(object data)
	{

	}

	public void failHttp(esHttpConstans.eHttpError error, string message)
	{
		onFailHttp(error, message);
	}

	protected virtual void onFailHttp(esHttpConstans.eHttpError error, string message)
	{
		onHttpFail odel = createFailDelegate<onHttpFail>();
		if(odel != null) odel(esHttpConstans.makeErrorMessage(error, message));
		if(eHttpFail != null) eHttpFail(esHttpConstans.makeErrorMessage(error, message));
	}

	public void createMethodParameters()
	{
		if(_successDelegate != null) _successDelegate.createMethodParamType();
		if(_failDelegate != null) _failDelegate.createMethodParamType();
		createSuccessMethodParamters();
		createFailMethodParameters();
	}

	protected virtual void createSuccessMethodParamters()
	{
	}
	/// <summary>
	/// The fail delegate takes one string, which matches the single formatted message that
	/// onFailHttp passes.
	/// </summary>
	protected virtual void createFailMethodParameters()
	{
		addFailMethodParamters(typeof(string));
	}

	protected void addSuccessMethodParameters(System.Type type)
	{
		if(_successDelegate != null) _successDelegate.addMethodParamType(type);
	}

	protected void addFailMethodParamters(System.Type type)
	{
		if(_successDelegate != null) _failDelegate.addMethodParamType(type);
	}

	protected T createSuccessDelegate<T>() { return _successDelegate.createDelegate<T>(); }
	protected T createFailDelegate<T>() { return _failDelegate.createDelegate<T>(); }

	public bool request<T>(bool autoDetach) where T : esHttpRequest
	{
		T objT = createHttpObject<T>(getHttpObjectName(), autoDetach);
		if(objT == null) return false;
		if(Application.platform == RuntimePlatform.OSXEditor || 
			Application.platform == RuntimePlatform.WindowsEditor)
		{
			objT.useDebug = true;
		}
		else 
		{
			objT.useDebug = false;
		}
		return request(objT);
	}
	
	/// <summary>
	/// The default request uses JSON decoding without auto-detach, so in the editor the child stays
	/// until its timer fires.
	/// </summary>
	public virtual bool request() 
	{ 
		return request<esHttpJson>(false); 
	}

	/// <summary>
	/// The base version sends nothing and returns false, so subclasses override it to start the
	/// request.
	/// </summary>
	public virtual bool request(esHttpRequest obj) 
	{ 
		return false; 
	}
	

	/// <summary>
	/// Unnamed services all give their children the name "none".
	/// </summary>
	protected virtual string getHttpObjectName()
	{ 
		if(string.IsNullOrEmpty(_uniqueName)) return "none";
		return _uniqueName; 
	}
	protected virtual string getMainUrl() { return null; }

	public void setSuccessDelegate(Object target, string method)
	{
		_successDelegate.target = target;
		_successDelegate.method = method;
	}

	public void setFailDelegate(Object target, string method)
	{
		_failDelegate.target = target;
		_failDelegate.method = method;
	}

}

}
