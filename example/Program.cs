// The host's part: a GameObject tree with an esHttpApp and a service that asks for sheet.json from the
// base URL on the command line, frames run until the reply or a failure, then a cell and an order printed.
using System;
using System.Collections;
using System.Threading;
using dorneRen;
using dorneRen.NET;
using UnityEngine;

public class SheetService : esHttpSvrBase
{
    public string baseUrl;
    public esSheetHashtable sheet;
    public string failure;

    protected override string getMainUrl() { return baseUrl; }

    public override bool request(esHttpRequest obj) { return execute(obj, "sheet.json"); }

    public override void onSuccessHttp(object data)
    {
        sheet = new esSheetHashtable();
        foreach (DictionaryEntry entry in (esHashtable)data) sheet.add(entry.Key, entry.Value);
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        var app = new GameObject("app", typeof(esHttpApp));
        app.GetComponent<esHttpApp>().timeOut = 10f;
        var serviceObject = new GameObject("sheet", typeof(SheetService));
        serviceObject.transform.parent = app.transform;
        var service = serviceObject.GetComponent<SheetService>();
        service.baseUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:8000/";
        service.eHttpFail += message => service.failure = message;

        service.request();
        for (int frame = 0; frame < 1000 && service.sheet == null && service.failure == null; frame++)
        {
            MonoBehaviour.RunFrame(0.02f);
            Thread.Sleep(20);
        }

        if (service.sheet == null)
        {
            Console.WriteLine(service.failure);
            return 1;
        }
        Console.WriteLine("r2 name: " + service.sheet.get<string>("r2", "name"));
        Console.WriteLine("rows by score: " + string.Join(", ", service.sheet.getRowKeyListOrder("score", true).ToArray()));
        return 0;
    }
}
