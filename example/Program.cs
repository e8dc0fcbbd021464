using System.Collections;
using System.Windows.Forms;
using Telsalin.Data;

// The host's part: binds the interpreter stand-in's variables to a ListBox and a TextBox.
static class Program
{
	static void Main(string[] args)
	{
		Interpreter apl = new Interpreter();

		apl[1, "items"] = new ArrayList(0 == args.Length ? new[] { "apple", "pear", "plum" } : args);
		apl[2, "title"] = "Bound from APL";

		Form form = new Form();
		ListBox list = new ListBox();
		TextBox text = new TextBox();

		text.Dock = DockStyle.Top;
		list.Dock = DockStyle.Fill;
		form.Controls.Add(list);
		form.Controls.Add(text);
		list.DataSource = apl.BindList(1, "items");
		text.DataBindings.Add("Text", apl.BindNamespace(2, "ns", 0, "title"), "title");
		Application.Run(form);
	}
}
