/*
 * Command-line tool that applies an XPath expression to each XML file matched by the trailing file
 * patterns. It prints the selected nodes, or a named attribute of each. With -u it writes a new
 * value and saves the file in place. Main creates the app and exits with the result of Enter.
 * Option values read in AdjustCmdLineOptions drive XmlQuery for every scanned file.
 */
using System;
using System.Xml;
using LR.IO;
using LR.App;
using LR.Xml;

namespace Shell.NET.XmlQuery {
public class App : CmdLineApp {

	protected override string[] UsageLines {
		get {
			string[] usage = {
				"usage: XmlQuery [options] -x xpath filepattern*"
			};
			return usage;
		}
	}

	[STAThread]
	private static void Main(string[] args) {
		CmdLineApp app = new App();
		Environment.Exit(app.Enter(args));
	}

	private string m_xpath;
	private string m_attr;

	protected App() {
		AddCmdLineOption("attr", 'a', true, false, "", "-a attr",	"name of the attribute to select." );
		AddCmdLineOption("update", 'u', true, false, "", "-u value",	"new value of the selected elements or attributes.");
		AddCmdLineOption("verbose", 'v', false, false, "", "-v",	"verbose mode.");
		AddCmdLineOption("xpath", 'x', true, true, "", "-x xpath",	"xpath expression for selecting the nodes.");
	}

	protected override bool AdjustCmdLineOptions() {
		if(! base.AdjustCmdLineOptions() )
			return false;
		
		m_attr = GetOption('a');
		m_xpath = GetOption('x');
		return true;
	}

	
	protected override int Main() {
		if( m_opttail != null && m_opttail.Length > 0 ) {
			DirectoryScanner scanner = new DirectoryScanner(m_opttail);
			foreach(string fname in scanner.FileNames) {
				XmlQuery(fname);
			}
		}
		return 0;
	}
	
	private void XmlQuery(string fname) {
		bool update_mode = IsOptionPresent('u');
		// Without -u the tool only queries, so output is forced on; with -u it prints only when -v
		// is also given.
		bool verbose = IsOptionSet('v') || ! update_mode;
		XmlDocument doc = null;
		try {
			doc = XmlLib.LoadFile(fname);
		}catch(Exception ex) {
			Fatal(ex, "Error occured loading xml file '{0}'.", fname);
		}
		XmlNodeList nl = doc.SelectNodes(m_xpath);
		foreach(XmlNode node in nl) {
			if( m_attr.Equals("") ) {
				if(verbose)
					node.WriteTo(new XmlTextWriter(StdOut));
				if(update_mode)
					SetNodeValue(node, GetOption('u'));
			}
			else {
				if(verbose)
					StdOut.Write(XmlLib.GetAttr(node, m_attr, ""));
				XmlLib.SetAttr(node, m_attr, GetOption('u'));
			}
			// Separates the output of each node; in quiet update mode a line break is still
			// written when more than one node matched.
			if(verbose || nl.Count > 1)
				StdOut.WriteLine();
		}
		// The file is rewritten only in update mode, after every matched node was handled.
		if(update_mode) {
			try {
				doc.Save(fname);
			}catch(Exception ex) {
				Fatal(ex, "Error occured saving xml file '{0}'.", fname);
			}
		}
	}
	
	/// <summary>
	/// Elements get their whole content replaced by the text, dropping any child elements;
	/// attributes get their value; other node types stay unchanged.
	/// </summary>
	private void SetNodeValue(XmlNode node, string value) {
		switch(node.NodeType) {
		case XmlNodeType.Element:
			node.InnerText = value;
			break;
		case XmlNodeType.Attribute:
			node.Value = value;
			break;
		default:
			break;
		}
	}
}
}
