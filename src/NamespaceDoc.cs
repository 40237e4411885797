using LR.IO;
using LR.App;

namespace Shell.NET.XmlQuery
{
	/// <summary>
	/// Selects nodes of XML files with an XPath expression.
	/// </summary>
	internal class NamespaceDoc
	{
		public NamespaceDoc()
		{
		}
	}
}
