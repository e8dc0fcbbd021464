using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telsalin.Data;
using Xunit;

public class ListTests
{
	Interpreter apl = new Interpreter();

	DataBoundListHandler Fruit()
	{
		apl[1, "fruit"] = new ArrayList { "apple", "pear", "plum" };
		return(apl.BindList(1, "fruit"));
	}

	static ListBox Shown(object list)
	{
		ListBox box = new ListBox();

		// A ListBox that is on no form has no BindingContext, so one is given here; this lets
		// DataSource fill Items without the form being shown.
		box.BindingContext = new BindingContext();
		box.DataSource = list;
		return(box);
	}

	[Fact]
	public void ListShowsTheVariable()
	{
		DataBoundListHandler list = Fruit();
		ArrayList seen = new ArrayList();

		foreach (object item in list)
			seen.Add(item);
		Assert.Equal(new object[] { "apple", "pear", "plum" }, seen.ToArray());
		Assert.Equal(3, list.Count);
		Assert.Equal("pear", list[1]);
		Assert.Equal(2, list.IndexOf("plum"));
		Assert.Equal(-1, list.IndexOf("fig"));
		Assert.True(list.Contains("apple"));
		Assert.False(list.Contains("fig"));
		Assert.Equal(new object[] { "apple", "pear", "plum" }, new ArrayList(Shown(list).Items).ToArray());
	}

	[Fact]
	public void EditsReachTheVariable()
	{
		DataBoundListHandler list = Fruit();
		IList var = (IList)apl[1, "fruit"];

		// Trace: fig,pear,plum; Add gives index 3 (fig,pear,plum,kiwi); Insert gives
		// fig,lime,pear,plum,kiwi; Remove drops pear; RemoveAt(0) drops fig.
		list[0] = "fig";
		Assert.Equal(3, list.Add("kiwi"));
		list.Insert(1, "lime");
		list.Remove("pear");
		list.RemoveAt(0);
		Assert.Equal(new object[] { "lime", "plum", "kiwi" }, new ArrayList(var).ToArray());
		Assert.Equal(3, list.Count);
		list.Clear();
		Assert.Empty(var);
		Assert.Empty(list);

		Assert.False(list.AllowEdit);
		list.BindAllowEdit = true;
		Assert.True(list.AllowEdit);

		apl[2, "veg"] = new ArrayList { "leek" };
		// Rebind hands the handler new info whose canchange is 0, so the AllowEdit set above is
		// expected to be gone.
		apl.Rebind(1, 2, "veg");
		Assert.False(list.AllowEdit);
		Assert.Equal("leek", Assert.Single(list));
	}

	[Fact]
	public void AssignmentRaisesListChanged()
	{
		DataBoundListHandler list = Fruit();
		ListBox box = Shown(list);
		ListChangedEventArgs seen = null;

		list.ListChanged += (s, e) => seen = e;
		// The indexer setter reports index -1 through DataBoundSendChanged, which recounts before
		// OnChanged; a Reset at index 0 is expected.
		apl[1, "fruit"] = new ArrayList { "fig", "date" };
		Assert.Equal(ListChangedType.Reset, seen.ListChangedType);
		Assert.Equal(0, seen.NewIndex);
		Assert.Equal(2, list.Count);
		Assert.Equal(new object[] { "fig", "date" }, new ArrayList(box.Items).ToArray());
	}

	[Fact]
	public void EnumeratorStopsAtTheCountItWasGiven()
	{
		DataBoundListHandler list = Fruit();
		IEnumerator e = list.GetEnumerator();

		((IList)apl[1, "fruit"]).Add("fig");
		Assert.True(e.MoveNext() && e.MoveNext() && e.MoveNext());
		Assert.Equal("plum", e.Current);
		Assert.False(e.MoveNext());
		Assert.False(e.MoveNext());
		e.Reset();
		Assert.True(e.MoveNext());
		Assert.Equal("apple", e.Current);
	}
}
