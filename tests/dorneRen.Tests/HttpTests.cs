/*
 * Tests the HTTP services end to end against a real loopback server, with the stub WWW
 * transferring through HttpClient. Each test builds a TestApp holding a TestService child and a
 * Replies behaviour, calls request, runs stub frames until the service counts a result, then
 * checks what the server saw and what reached the success and fail delegates and the eHttpFail
 * event.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using dorneRen.NET;
using UnityEngine;
using Xunit;

namespace dorneRen.Tests
{
    // The test's server on a free loopback port: "/slow" is never answered, "/missing" is 404, the rest gets JSON.
    public class TestServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly ConcurrentQueue<string> seen = new ConcurrentQueue<string>();
        public readonly string url;

        public TestServer()
        {
            // Port 0 lets the system pick a free port; stopping frees it for HttpListener.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            _listener.Prefixes.Add(url);
            _listener.Start();
            Task.Run(serve);
        }

        private async Task serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // Once Dispose closes the listener, GetContextAsync throws and the loop ends.
                try { context = await _listener.GetContextAsync(); } catch { return; }
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                // Kept as method, path with query and body; a GET has an empty body, giving "GET
                // /echo?a=1&b=2 ".
                seen.Enqueue(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + body);
                // Left unanswered, so the client waits until its own time-out.
                if (context.Request.Url.AbsolutePath == "/slow") continue;
                // A 404 still carries the JSON body; every other path gets status 200.
                if (context.Request.Url.AbsolutePath == "/missing") context.Response.StatusCode = 404;
                var reply = Encoding.UTF8.GetBytes("{\"ok\":true,\"items\":[1,2]}");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        public void Dispose() { _listener.Close(); }
    }

    /// <summary>
    /// Bound by method name as the success and fail delegates; keeps the last reply or message.
    /// </summary>
    public class Replies : MonoBehaviour
    {
        public object reply;
        public string fail;
        public void onReply(object data) { reply = data; }
        public void onFail(string message) { fail = message; }
    }

    public class TestService : esHttpSvrBase
    {
        public delegate void onReply(object data);
        public string url;
        public string sub = "echo";
        public esHttpConstans.eMethod method;
        public string file;
        public object received;
        /// <summary>
        /// Counts successes and failures alike, so runUntilResult knows when to stop.
        /// </summary>
        public int results;

        protected override string getMainUrl() { return url; }

        public override bool request(esHttpRequest obj)
        {
            obj.method = method;
            obj.addParams("a", "1");
            obj.addParams("b", "2");
            if (file != null) obj.addFileStream("upload", file);
            return execute(obj, sub);
        }

        public override void onSuccessHttp(object data)
        {
            received = data;
            results++;
            createSuccessDelegate<onReply>()?.Invoke(data);
        }

        protected override void onFailHttp(esHttpConstans.eHttpError error, string message)
        {
            results++;
            // The tests expect the base to pass the message on to the fail delegate and the
            // eHttpFail event.
            base.onFailHttp(error, message);
        }
    }

    public class TestApp : esHttpAppSingleton<TestApp> { }

    public class HttpTests : IDisposable
    {
        private readonly TestServer _server = new TestServer();
        private readonly GameObject _app = new GameObject("app", typeof(TestApp), typeof(Replies));
        private readonly TestService _service;
        private readonly Replies _replies;
        private string _failEvent;

        public HttpTests()
        {
            var svc = new GameObject("svc", typeof(TestService));
            svc.transform.parent = _app.transform;
            _service = svc.GetComponent<TestService>();
            _service.url = _server.url;
            _service.uniqueName = "svc";
            _replies = _app.GetComponent<Replies>();
            _service.setSuccessDelegate(_replies, "onReply");
            _service.setFailDelegate(_replies, "onFail");
            _service.eHttpFail += message => _failEvent = message;
        }

        public void Dispose()
        {
            // Platform is static, and one test sets it to OSXEditor.
            Application.platform = RuntimePlatform.LinuxPlayer;
            // The stub destroys the children with it, removing them from GameObject.live.
            UnityEngine.Object.DestroyImmediate(_app);
            _server.Dispose();
        }

        /// <summary>
        /// The request is made as a component on a child of the service's object; null once that
        /// child is gone.
        /// </summary>
        private esHttpRequest child() { return _service.gameObject.GetComponentInChildren<esHttpRequest>(); }

        /// <summary>
        /// At most 500 frames, stopping at the first result; deltaTime is the game time each frame
        /// adds, so 1f moves timers one second per frame.
        /// </summary>
        private void runUntilResult(float deltaTime)
        {
            for (int i = 0; i < 500 && _service.results == 0; i++)
            {
                MonoBehaviour.RunFrame(deltaTime);
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void getSendsParametersAndDecodesTheReply()
        {
            Assert.True(_service.request());
            runUntilResult(0.01f);
            // GET puts the parameters in the query string; the body is empty, hence the trailing
            // space.
            Assert.Contains("GET /echo?a=1&b=2 ", _server.seen);
            var reply = Assert.IsType<esHashtable>(_service.received);
            Assert.True(reply.get<bool>("ok"));
            // The reply is decoded to esHashtable with numbers as doubles, and the same object
            // reaches the success delegate.
            Assert.Equal(new ArrayList { 1.0, 2.0 }, reply.get<ArrayList>("items"));
            Assert.Same(reply, _replies.reply);
            Assert.Null(child());
        }

        [Fact]
        public void postSendsFieldsAndFiles()
        {
            var path = Path.Combine(Path.GetTempPath(), "dorneRen-upload.txt");
            File.WriteAllText(path, "file body");
            _service.method = esHttpConstans.eMethod.POST;
            _service.file = path;
            _service.request();
            runUntilResult(0.01f);
            Assert.True(_server.seen.TryDequeue(out var seen));
            Assert.StartsWith("POST /echo ", seen);
            Assert.Contains("name=a", seen);
            // With a file added, the stub's WWWForm sends multipart data, whose body names each
            // field and the file.
            Assert.Contains("name=upload; filename=dorneRen-upload.txt", seen);
            Assert.Contains("file body", seen);
            Assert.IsType<esHashtable>(_service.received);
        }

        [Fact]
        public void errorReplyReachesFailDelegateAndEvent()
        {
            _service.sub = "missing";
            _service.request();
            runUntilResult(0.01f);
            // The stub's WWW gives "404 Not Found" as the error, so the message begins
            // "[FAIL]404"; the same text reaches delegate and event.
            Assert.StartsWith("[FAIL]404", _failEvent);
            Assert.Equal(_failEvent, _replies.fail);
            Assert.Null(_service.received);
        }

        [Fact]
        public void noReplyWithinTheAppTimeOutTimesOut()
        {
            _app.GetComponent<TestApp>().timeOut = 0.5f;
            _service.sub = "slow";
            _service.request();
            // With the app at 0.5 s the child's time-out is 300, not 0.5; that request is dropped
            // by destroying its child.
            Assert.Equal(300f, child().timeOut);
            UnityEngine.Object.DestroyImmediate(child().gameObject);

            _app.GetComponent<TestApp>().timeOut = 2f;
            _service.request();
            // One second a frame against a 2 s time-out, since /slow never answers; the message is
            // the full request URL after "[TIME_OUT]".
            runUntilResult(1f);
            Assert.Equal("[TIME_OUT]" + _server.url + "slow", _failEvent);
            Assert.Null(child());
        }

        [Fact]
        public void noMainUrlIsInvalid()
        {
            _service.url = null;
            _service.sub = null;
            // With no URL the request fails at once, returns false and makes no child.
            Assert.False(_service.request());
            Assert.Equal("[INVALID]Check url and parameters!", _failEvent);
            Assert.Equal(_failEvent, _replies.fail);
            Assert.Null(child());
        }

        [Fact]
        public void editorKeepsTheChildUntilItsTimer()
        {
            Application.platform = RuntimePlatform.OSXEditor;
            _service.request();
            runUntilResult(0.01f);
            Assert.NotNull(child());
            Assert.True(child().useDebug);
            // Two 20 s frames leave the child in place, two more remove it, and no second result
            // is counted.
            for (int i = 0; i < 2; i++) MonoBehaviour.RunFrame(20f);
            Assert.NotNull(child());
            for (int i = 0; i < 2; i++) MonoBehaviour.RunFrame(20f);
            Assert.Null(child());
            Assert.Equal(1, _service.results);
        }

        [Fact]
        public void appFindsServicesByName()
        {
            // getInstance finds a child service by uniqueName and gives null for an unknown name.
            Assert.Same(_service, _app.GetComponent<TestApp>().getInstance("svc"));
            Assert.Null(_app.GetComponent<TestApp>().getInstance("other"));
            Assert.Same(_app.GetComponent<TestApp>(), TestApp.instance);
        }

        [Fact]
        public void requestBuildsParametersAndUrls()
        {
            var request = esHttpRequest.attachHttpObject<esHttpJson>(_app, "build", true);
            Assert.True(request.addParams("id", "1"));
            // Adding a key again replaces its value, so id=1 is gone; an empty value is refused.
            Assert.True(request.addParams("id", "2"));
            Assert.False(request.addParams("id", ""));
            request.addParams("name", "x");
            Assert.Equal("id=2&name=x", request.getAppendKeyValue());
            // Index 1 is "name", renamed to "nick"; with two entries, index 2 is out of range.
            Assert.True(request.updateParameter(1, "nick", "y"));
            Assert.Equal("y", request.getParamValue("nick"));
            Assert.False(request.updateParameter(2, "k", "v"));
            // Removing index 0 leaves one entry, so index 1 no longer exists.
            Assert.True(request.removeParameter(0));
            Assert.False(request.removeParameter(1));
            Assert.Equal("nick=y", request.getAppendKeyValue());
            Assert.True(request.addFileStream("f", "a.txt"));
            Assert.Single(request.files);

            request.mainUrl = "http://host/api/";
            Assert.Equal("http://host/api/", request.getRequestUrl());
            request.subUrl = "login";
            // The URL is mainUrl and subUrl joined as they are, with no slash added.
            Assert.Equal("http://host/api/login", request.getRequestUrl());

            Assert.Equal("u?a=1", esHttpConstans.makeUrl("u", "a=1"));
            // The "?" is added only when there are parameters; no parameters make an empty string.
            Assert.Equal("u", esHttpConstans.makeUrl("u", ""));
            Assert.Equal("u?nick=y", esHttpConstans.makeUrl("u", request.parameters));
            Assert.Equal("", esHttpConstans.makeParams(null));
            request.addParams("q", "a&b=c d");
            // Values are percent-encoded: & becomes %26, = %3D and a space %20.
            Assert.Equal("nick=y&q=a%26b%3Dc%20d", request.getAppendKeyValue());
            Assert.Equal("[TIME_OUT]m", esHttpConstans.makeErrorMessage(esHttpConstans.eHttpError.TIME_OUT, "m"));
            Assert.Equal("POST", esHttpConstans.methodString(esHttpConstans.eMethod.POST));
            Assert.Equal("GET", esHttpConstans.methodString(esHttpConstans.eMethod.GET));
        }
    }
}
