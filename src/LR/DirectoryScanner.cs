/*
 * Expands file patterns into paths. A pattern with no wildcard in its last component is kept as
 * given; any other pattern is matched in its directory, which defaults to the current one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LR.IO {
public class DirectoryScanner {

	private List<string> m_fileNames = new List<string>();

	public DirectoryScanner(string[] patterns) {
		foreach(string pattern in patterns) {
			string name = Path.GetFileName(pattern);
			if(name.IndexOfAny(new char[] { '*', '?' }) < 0) {
				m_fileNames.Add(pattern);
				continue;
			}
			string dir = Path.GetDirectoryName(pattern);
			string[] files = Directory.GetFiles(dir == "" ? "." : dir, name);
			// Sorting applies within each pattern, and the patterns themselves keep their input
			// order.
			Array.Sort(files, StringComparer.Ordinal);
			m_fileNames.AddRange(files);
		}
	}

	public List<string> FileNames {
		get { return m_fileNames; }
	}
}
}
