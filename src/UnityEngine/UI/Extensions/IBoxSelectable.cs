/*
 * Flags for a box-selectable item; the lowercase transform matches Component.transform, so
 * components that implement it already have that member.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	public interface IBoxSelectable
	{
		bool selected { get; set; }

		bool preSelected { get; set; }

		Transform transform { get; }

	}
}
