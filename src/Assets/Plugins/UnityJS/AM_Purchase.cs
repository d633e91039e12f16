/*
 * Runs one store purchase at a time. Request stores the callback in a static field and creates a
 * persistent object on first use; a coroutine then asks AppStore one frame later and passes the
 * answer to the callback.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AM_Purchase : MonoBehaviour
{
	public delegate void DeferredResultDelegate(bool success);

	private static AM_Purchase _this;

	private static DeferredResultDelegate _callback;

	public static AM_BUY_ERROR Request(string productId, DeferredResultDelegate callback)
	{
		if (callback == null)
		{
			return AM_BUY_ERROR.NO_CALLBACK;
		}
		// While a callback is still waiting, a second request is refused.
		if (_callback != null && _this)
		{
			return AM_BUY_ERROR.NOT_PREVIOUS_COMPLETE;
		}
		if (!_this)
		{
			GameObject go = new GameObject("AM_Purchase");
			DontDestroyOnLoad(go);
			_this = (AM_Purchase)go.AddComponent(typeof(AM_Purchase));
		}
		_callback = callback;
		_this.StartCoroutine(_this.Answer(productId));
		return AM_BUY_ERROR.NO_ERROR;
	}

	private IEnumerator Answer(string productId)
	{
		yield return null;
		bool paid = AppStore.Request(productId);
		// The field is cleared before the call, so the callback itself can start a new request.
		DeferredResultDelegate callback = _callback;
		_callback = null;
		callback(paid);
	}
}
