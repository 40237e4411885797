using LR.IO;
using LR.App;

namespace Shell.NET.XmlQuery
{
	/// <summary>
	/// Holds no state and is never created by the shown code.
	/// </summary>
	internal class NamespaceDoc
	{
		public NamespaceDoc()
		{
		}
	}
}
