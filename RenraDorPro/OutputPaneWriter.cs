/*
 * Redirects TextWriter output into a Visual Studio output window pane. Each overridden Write or
 * WriteLine converts its argument to a string and hands it straight to
 * IVsOutputWindowPane.OutputString, so these overloads keep nothing in the StringWriter's own
 * buffer. The WriteLine variants add a bare line feed after the text.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.Shell.Interop;

namespace com.renrador.plugin {
    class OutputPaneWriter: StringWriter {

	/// <summary>
	/// Receives all output; the writer holds no other state.
	/// </summary>
	IVsOutputWindowPane outputPane;

	public OutputPaneWriter(IVsOutputWindowPane outputPane) {
	    this.outputPane = outputPane;
	}

	public override void Write(bool b) {

	    outputPane.OutputString(b.ToString());
	}

	public override void Write(char b) {

	    outputPane.OutputString(b.ToString());
	}

	public override void Write(char[] b) {

	    // Sends one OutputString call per character rather than one call for the whole array.
	    for (int i = 0; i < b.Length; i++) {
		outputPane.OutputString(b[i].ToString());
	    }
	}

	public override void Write(char[] b, int start, int count) {
	    // Writes indices start through start+count-1; for example, start 2 and count 3 send b[2],
	    // b[3] and b[4].
	    for (int i = start; i < start + count; i++) {
		outputPane.OutputString(b[i].ToString());
	    }
	}
	
	public override void Write(decimal b) {
	    outputPane.OutputString(b.ToString());
	}

	public override void Write(double b) {
	    outputPane.OutputString(b.ToString());
	}

	public override void Write(float b) {
	    outputPane.OutputString(b.ToString());
	}

	public override void Write(int b) {
	    outputPane.OutputString(b.ToString());
	}

	public override void Write(long b) {
	    outputPane.OutputString(b.ToString());
	}

	public override void Write(System.Object b) {
	    if (b == null) {
		// A null object is passed on as a null string, while WriteLine(object) writes the text
		// null.
		outputPane.OutputString(null);
	    } 
	    else {
		outputPane.OutputString(b.ToString());

	    }
	}

	public override void Write(string b) {

	    outputPane.OutputString(b);
	}
	
	
	public override void Write(string b, object o1) {
		
	    // String.Format throws FormatException when the format names an argument index it was not
	    // given, e.g. {1} with only o1.
	    string s = String.Format(b, o1);
	    outputPane.OutputString(s);
	}

	public override void Write(string b, object o1, object o2) {
		
	    string s = String.Format(b, o1, o2);
	    outputPane.OutputString(s);
	}
	
	public override void Write(string b, object o1, object o2, object o3) {
		
	    string s = String.Format(b, o1, o2, o3);
	    outputPane.OutputString(s);
	}

	public override void Write(string b, params object[] o) {

	    string s = String.Format(b, o);
	    outputPane.OutputString(s);
	}
     
	public override void Write(uint b) {

	    outputPane.OutputString(b.ToString());
	}

	public override void Write(ulong b) {

	    outputPane.OutputString(b.ToString());
	}

	public override void WriteLine() {

	    // Line ends are a single line feed, not Environment.NewLine.
	    outputPane.OutputString("\n");
	}

	public override void WriteLine(bool b) {

	    outputPane.OutputString(b.ToString() + "\n");
	}

	public override void WriteLine(char b) {

	    outputPane.OutputString(b.ToString() + "\n");
	}

	public override void WriteLine(char[] b) {

	    for (int i = 0; i < b.Length; i++) {
		outputPane.OutputString(b[i].ToString());
	    }
	    // The line feed goes out as its own call after the characters.
	    outputPane.OutputString("\n");
	}

	public override void WriteLine(char[] b, int start, int count) {
	    for (int i = start; i < start + count; i++) {
		outputPane.OutputString(b[i].ToString());
	    }
	    outputPane.OutputString("\n");
	}
	
	public override void WriteLine(decimal b) {
	    outputPane.OutputString(b.ToString() + "\n");
	}

	public override void WriteLine(double b) {
	    outputPane.OutputString(b.ToString() + "\n");
	}

	public override void WriteLine(float b) {
	    outputPane.OutputString(b.ToString() + "\n");
	}

	public override void WriteLine(int b) {
	    outputPane.OutputString(b.ToString() + "\n");
	}

	public override void WriteLine(long b) {
	    outputPane.OutputString(b.ToString() + "\n");
	}

	public override void WriteLine(System.Object b) {
	    if (b == null) {
		outputPane.OutputString("null" + "\n");
	    } 
	    else {
		outputPane.OutputString(b.ToString() + "\n");

	    }
	}

	public override void WriteLine(string b) {

	    // A null b writes an empty line, because string concatenation treats null as empty and
	    // leaves just the line feed.
	    outputPane.OutputString(b + "\n");
	}
	
	public override void WriteLine(string b, object o1) {
		
	    string s = String.Format(b, o1);
	    outputPane.OutputString(s + "\n");
	}

	public override void WriteLine(string b, object o1, object o2) {
		
	    string s = String.Format(b, o1, o2);
	    outputPane.OutputString(s + "\n");
	}
	
	public override void WriteLine(string b, object o1, object o2, object o3) {
		
	    string s = String.Format(b, o1, o2, o3);
	    outputPane.OutputString(s + "\n");
	}

	public override void WriteLine(string b, params object[] o) {

	    string s = String.Format(b, o);
	    // The params overload formats with the whole array, so {0} refers to o[0].
	    outputPane.OutputString(s + "\n");
	}
	
	public override void WriteLine(uint b) {
	    outputPane.OutputString(b.ToString() + "\n");
	}

	public override void WriteLine(ulong b) {
	    outputPane.OutputString(b.ToString() + "\n");
	}
    }
}
