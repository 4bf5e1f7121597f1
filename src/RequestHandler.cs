/*
 * Derives from ServiceContext.ServiceBase and declares handlers for contexts, keys, callbacks,
 * names, pairs and tags. Every method returns immediately without reading its arguments or
 * touching any state.
 */
using UnityEngine;

public class RequestHandler : ServiceContext.ServiceBase {
	public void ProcessSession(ServiceContext context) {
	}

	public void HandleKey(string key) {
	}

	public void HandleKeyCallback(string key, ServiceContext.ServiceCallback callback) {
	}

	/// <summary>
	/// No reference to callback is kept, so nothing passed here is invoked later.
	/// </summary>
	public void RegisterCallback(string key, ServiceContext.ServiceCallback callback) {
	}

	public void Unregister(string key) {
	}

	public void ReleaseKey(string key) {
	}

	public void HandleName(string name) {
	}

	public void HandlePair(string key, string value) {
	}

	public void SetPair(string key, string value) {
	}

	public void HandleTag(string tag) {
	}

	public void ProcessContext(ServiceContext context) {
	}

	public void ProcessName(string name) {
	}

	/// <summary>
	/// Attaching stores nothing, so DetachContext has nothing to undo.
	/// </summary>
	public void AttachContext(ServiceContext context) {
	}

	public void DetachContext(ServiceContext context) {
	}
}
