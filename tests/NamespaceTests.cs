/*
 * Checks that a namespace handler shows each bound member name as a property descriptor. A saved
 * object gives the properties their type, and reads, writes and resets reach the interpreter's
 * variables. Assignments in the interpreter are expected to raise PropertyChanged. The tests also
 * check the binding tokens and the shared dynamic assembly.
 */
using System;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Windows.Forms;
using Telsalin.Data;
using Xunit;

public class NamespaceTests
{
	Interpreter apl = new Interpreter();

	[Fact]
	public void MembersAreProperties()
	{
		apl[5, "colour"] = "red";
		apl[5, "size"] = "big";
		// SaveObject returns the number of typeof(string), from 1 up; passed as type, it makes
		// every member property a string.
		DataBoundNamespace ns = apl.BindNamespace(5, "ns", APL.SaveObject(typeof(string)), "colour", "size");
		PropertyDescriptorCollection props = TypeDescriptor.GetProperties(ns);
		PropertyDescriptor colour = props["colour"];
		bool changed = false;

		Assert.Equal(2, props.Count);
		Assert.Equal(typeof(string), props["size"].PropertyType);
		Assert.Equal("red", colour.GetValue(ns));
		Assert.Same(ns, ((ICustomTypeDescriptor)ns).GetPropertyOwner(colour));

		colour.AddValueChanged(ns, (s, e) => changed = true);
		colour.SetValue(ns, "blue");
		Assert.True(changed);
		Assert.Equal("blue", apl[5, "colour"]);
		// A reset is expected to leave the interpreter variable null.
		colour.ResetValue(ns);
		Assert.Null(apl[5, "colour"]);

		TextBox box = new TextBox();
		box.BindingContext = new BindingContext();
		box.DataBindings.Add("Text", ns, "size");
		Assert.Equal("big", box.Text);

		// A type of 0 stands for none, so the member's property is typed object.
		DataBoundNamespace untyped = apl.BindNamespace(6, "other", 0, "x");
		Assert.Equal(typeof(object), TypeDescriptor.GetProperties(untyped)["x"].PropertyType);
		Assert.Same(TypeDescriptor.GetProperties(untyped)["x"], ((ICustomTypeDescriptor)untyped).GetDefaultProperty());
		// With no member names, no default property is expected.
		Assert.Null(((ICustomTypeDescriptor)apl.BindNamespace(8, "none", 0)).GetDefaultProperty());
	}

	[Fact]
	public void AssignmentRaisesPropertyChanged()
	{
		DataBoundNamespace ns = apl.BindNamespace(5, "ns", 0, "colour");
		string seen = null;

		ns.PropertyChanged += (s, e) => seen = e.PropertyName;
		apl[5, "colour"] = "green";
		Assert.Equal("colour", seen);
	}

	[Fact]
	public void ReferenceTellsOneBindingFromAnother()
	{
		DataBoundNamespaceReference first = apl.BindNamespace(7, "ns", 0).@ref;
		// The same id bound twice still differs, since HandlerInit takes a new token from
		// Interlocked.Increment on each binding.
		DataBoundNamespaceReference later = apl.BindNamespace(7, "ns", 0).@ref;

		Assert.Equal(7, first.id);
		Assert.Equal(7, later.id);
		Assert.NotEqual(first.token, later.token);
	}

	[Fact]
	public void BindingAssemblyDefinesTypes()
	{
		AssemblyBuilder assembly = TelsalinDatabindAssembly.GetAssembly();
		ModuleBuilder module = assembly.DefineDynamicModule("Bound");

		// Repeated calls are expected to return the same builder.
		Assert.Same(assembly, TelsalinDatabindAssembly.GetAssembly());
		Assert.Equal("Bound.Row", module.DefineType("Bound.Row").CreateType().FullName);
	}
}
