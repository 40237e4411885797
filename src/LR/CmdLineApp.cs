/*
 * Parses leading dash options into registered option records, keeps the remaining arguments as a
 * tail, validates and then runs the subclass Main. Subclasses register options with
 * AddCmdLineOption before calling Enter. An unknown option, a missing value or a failed check
 * prints usage to standard error and returns 1. An option's value stays null until it is seen, and
 * presence and required checks rely on that.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LR.App {
public abstract class CmdLineApp {

	private class Option {
		public bool m_hasValue, m_required;
		public string m_default, m_syntax, m_description, m_value;
	}

	private Dictionary<char, Option> m_options = new Dictionary<char, Option>();
	protected string[] m_opttail;
	protected TextWriter StdOut = Console.Out;

	protected abstract string[] UsageLines { get; }

	protected abstract int Main();

	protected void AddCmdLineOption(string name, char c, bool hasValue, bool required, string defaultValue, string syntax, string description) {
		// Registering the same character again replaces the earlier option.
		m_options[c] = new Option { m_hasValue = hasValue, m_required = required, m_default = defaultValue, m_syntax = syntax, m_description = description };
	}

	public int Enter(string[] args) {
		int i = 0;
		// Parsing stops at the first argument without a leading dash. For example, with -v, -o, x,
		// f: -v gets "", -o takes "x", and the tail is f.
		for(; i < args.Length && args[i].StartsWith("-"); i++) {
			Option opt;
			if(args[i].Length != 2 || ! m_options.TryGetValue(args[i][1], out opt))
				return Usage();
			// An empty string marks a flag as present, as opposed to null for absent.
			opt.m_value = "";
			if(opt.m_hasValue) {
				if(++i == args.Length)
					return Usage();
				opt.m_value = args[i];
			}
		}
		m_opttail = args[i..];
		if(! AdjustCmdLineOptions())
			return Usage();
		return Main();
	}

	private int Usage() {
		foreach(string line in UsageLines)
			Console.Error.WriteLine(line);
		foreach(Option opt in m_options.Values)
			Console.Error.WriteLine("  {0,-10}{1}", opt.m_syntax, opt.m_description);
		return 1;
	}

	protected virtual bool AdjustCmdLineOptions() {
		foreach(Option opt in m_options.Values) {
			if(opt.m_required && opt.m_value == null)
				return false;
		}
		return true;
	}

	protected string GetOption(char c) {
		// A character that was never registered makes the dictionary indexer throw.
		return m_options[c].m_value ?? m_options[c].m_default;
	}

	protected bool IsOptionPresent(char c) {
		return m_options[c].m_value != null;
	}

	protected bool IsOptionSet(char c) {
		return IsOptionPresent(c);
	}

	protected void Fatal(Exception ex, string format, params object[] args) {
		Console.Error.WriteLine(format, args);
		Console.Error.WriteLine(ex.Message);
		Environment.Exit(1);
	}
}
}
