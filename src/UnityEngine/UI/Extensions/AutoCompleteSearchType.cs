namespace UnityEngine.UI.Extensions
{
	public enum AutoCompleteSearchType
	{
		ArraySort,      //Array sort for finding appropriate values.
		Linq            //Linear search where it is then ordered.
	}
}
