/*
 * Overrides GetFyberUserId to return an empty string.
 */
using UnityEngine;

namespace TapjoyUnity
{
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
	{
		public override string GetFyberUserId ()
		{
			return string.Empty;
		}
	}
}
