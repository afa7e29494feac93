[assembly: global::Android.Runtime.ResourceDesignerAttribute("Privotia.TalleVo.Resource", IsApplication=true)]

namespace Privotia.TalleVo
{
	
	
	/// <summary>
	///  Klasse wird von Xamarin zur Kompilierzeit automatisch erstellt. Nehmen Sie NIEMALS 
	///  manuelle Änderungen daran vor.
	/// </summary>
	public partial class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant
	{
	}
}
