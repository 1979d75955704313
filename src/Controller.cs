/*
 * Generic base over Loader that keeps one instance of T in a static field. It also offers a
 * coroutine-based connectivity check that reports through a callback once a single request has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Controller<T> : Loader where T : Loader
{
    public delegate void ConnectionHandler(bool hasConnection);

    public static string ConnectionCheckEndpoint = "http://google.com";

    private static T globalInstance = null;
    protected Controller() {}

    public static T GetInstance() {
        // The lookup runs only until a non-null instance is stored; later calls return the stored
        // one.
        if (globalInstance == null) {
            globalInstance = GetInstance<T>();
        }
        return globalInstance;
    }

    public void CheckConnection(ConnectionHandler callback) {
        StartCoroutine(DoCheckConnection(callback));
    }

    private IEnumerator DoCheckConnection(ConnectionHandler callback) {
        WWW www = new WWW(ConnectionCheckEndpoint);
        yield return www;
        // Any request that ends with an empty error string counts as connected, whatever its body.
        callback(string.IsNullOrEmpty(www.error));
    }
}
