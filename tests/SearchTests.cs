/*
 * Exercises the search box of the library browser: filtering the tree and flat views by name,
 * keyword or both, the recent-search list and its limit, the keyword drop-down with its separator,
 * and saving and restoring the view mode and history. Every test builds the same library through
 * Trees, starts a Host on it, and drives the control with Search, Key and Click. Assertions read
 * node texts, combo box items and the browser's history string.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.LibraryBrowser;
using Xunit;

public class SearchTests
{
    /// <summary>
    /// In Both mode this entry sits between the recent searches and the keywords; selecting it must
    /// clear the search text.
    /// </summary>
    private const string Separator = "- - - - Keywords - - - -";

    /// <summary>
    /// The third argument is what keyword mode matches: Pine's "oaken" contains "oak" while Oak's
    /// "leaf" does not. So "oak" finds Oak by name and Pine by keyword. Each root also gets one
    /// keyword, torneTec's "vehicle" and the customer's "plant".
    /// </summary>
    private static Library Trees()
    {
        Library library = new Library();
        library.Object("torneTec/Vehicles", "Car", "wheels");
        library.Object("customer/Trees", "Oak", "leaf");
        library.Object("customer/Trees", "Pine", "oaken");
        File.WriteAllText(Path.Combine(library.TorneTec, "torneTecKeywords.xml"), "<Keywords><Keyword>vehicle</Keyword></Keywords>");
        File.WriteAllText(Path.Combine(library.Customer, "CustomerKeywords.xml"), "<Keywords><Keyword>plant</Keyword></Keywords>");
        return library;
    }

    private static string[] Items(Host host)
    {
        return host.Control.cmbsearch.Items.Cast<string>().ToArray();
    }

    [Fact]
    public void TypedTextFiltersTheTreeAndTheClearButtonBringsItBack()
    {
        using (Library library = Trees())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            // "oak" has three characters, so typing it filters at once: the torneTec root
            // (Nodes[0]) loses every child, and the customer root keeps only Trees with Oak.
            host.Search("oak");
            Assert.Empty(host.Tree.Nodes[0].Nodes);
            Assert.Equal(new[] { "Trees" }, Host.Texts(host.Tree.Nodes[1].Nodes));
            Assert.Equal(new[] { "Oak" }, Host.Texts(host.Tree.Nodes[1].Nodes[0].Nodes));

            // Clearing brings back the full tree, checked by expanding the roots by their text.
            host.Click("btnSearchClear");
            Assert.Equal(new[] { "Vehicles" }, Host.Texts(host.Expand("torneTec Objects (Read-only)").Nodes));
            Assert.Equal(new[] { "Oak", "Pine" }, Host.Texts(host.Expand("Customer Objects", "Trees").Nodes));
        }
    }

    [Fact]
    public void FewerThanThreeTypedCharactersWaitForEnter()
    {
        using (Library library = Trees())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            host.Search("oa");
            // With two characters nothing is filtered; the customer root still shows its single
            // empty-text child until Enter forces the search.
            Assert.Equal(new[] { string.Empty }, Host.Texts(host.Tree.Nodes[1].Nodes));
            host.Key(host.Control.cmbsearch, Keys.Enter);
            Assert.Equal(new[] { "Oak" }, Host.Texts(host.Tree.Nodes[1].Nodes[0].Nodes));
            // A two-character search run by Enter is not recorded, unlike "oak" at the next test.
            Assert.Empty(host.Control.recentSearchedCollection);
        }
    }

    [Fact]
    public void ObjectNameKeywordAndBothFilterTheFlatView()
    {
        using (Library library = Trees())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            host.Browser.ViewMode = BrowserMode.Flat;
            TreeView flat = host.Control.LibBrowserFlatView;
            host.Search("oak");
            Assert.Equal(new[] { "Oak" }, Host.Texts(flat.Nodes));
            // Switching to keyword mode rematches "oak" against keywords, leaving only Pine; Both
            // shows the union of name and keyword matches.
            host.Click("chkKeyWord");
            Assert.Equal(new[] { "Pine" }, Host.Texts(flat.Nodes));
            host.Click("chkBoth");
            Assert.Equal(new[] { "Oak", "Pine" }, Host.Texts(flat.Nodes));
        }
    }

    [Fact]
    public void SearchesBecomeRecentSearchesNewestFirstThatTheHostCanReadAndSet()
    {
        using (Library library = Trees())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            host.Search("oak");
            host.Key(host.Control.cmbsearch, Keys.Enter);
            host.Search("pine");
            host.Key(host.Control.cmbsearch, Keys.Enter);
            // Newest comes first, and GetRecentHistory joins the entries with commas.
            Assert.Equal(new[] { "pine", "oak" }, Items(host));
            Assert.Equal("pine,oak", host.Browser.GetRecentHistory());

            // Entries set by the host go ahead of the existing ones, in the order given.
            host.Browser.SetRecentHistory(new[] { "car", "bus" });
            Assert.Equal(new[] { "car", "bus", "pine", "oak" }, Items(host));
            Assert.Equal("car,bus,pine,oak", host.Browser.GetRecentHistory());
        }
    }

    [Fact]
    public void TheDropDownKeepsTenRecentSearchesAndListsTheKeywordsBehindTheSeparator()
    {
        using (Library library = Trees())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            // Eleven searches, search0 to search10, are entered; only ten are kept, so search0
            // drops out and the list runs from search10 down to search1.
            for (int i = 0; i <= 10; i++)
            {
                host.Control.cmbsearch.Text = "search" + i;
                host.Key(host.Control.cmbsearch, Keys.Enter);
            }
            string[] recent = Enumerable.Range(1, 10).Reverse().Select(i => "search" + i).ToArray();
            Assert.Equal(recent, Items(host));
            // In name mode the autocomplete source holds object names.
            Assert.Contains("Car", host.Control.cmbsearch.AutoCompleteCustomSource.Cast<string>());

            host.Click("chkKeyWord");
            // Keyword mode replaces the items with the keywords, torneTec's file first, and a
            // search entered here is not added to the recent list.
            Assert.Equal(new[] { "vehicle", "plant" }, Items(host));
            host.Control.cmbsearch.Text = "leaf";
            host.Key(host.Control.cmbsearch, Keys.Enter);
            Assert.DoesNotContain("leaf", host.Control.recentSearchedCollection);

            host.Click("chkBoth");
            // Both mode lists the recent searches, then the separator, then the keywords, and
            // autocomplete now offers keywords too.
            Assert.Equal(recent.Concat(new[] { Separator, "vehicle", "plant" }), Items(host));
            Assert.Contains("plant", host.Control.cmbsearch.AutoCompleteCustomSource.Cast<string>());

            host.Control.cmbsearch.SelectedItem = Separator;
            // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the handler
            // is invoked directly; pumping for 700 ms lets queued work run before the text is
            // checked.
            Host.Raise(host.Control.cmbsearch, "OnSelectionChangeCommitted", EventArgs.Empty);
            Host.Pump(700);
            Assert.Equal(string.Empty, host.Control.cmbsearch.Text);
        }
    }

    [Fact]
    public void TheViewModeAndTheRecentSearchesAreSavedAndRestored()
    {
        using (Library library = Trees())
        {
            string userData = Path.Combine(library.Root, "UserData.xml");
            using (Host first = new Host(userData))
            {
                first.UserData.Restore();
                // F7 on the tree switches to the flat view, and the search is entered before Save
                // so both the mode and the history are written.
                first.Key(first.Tree, Keys.F7);
                first.Search("oak");
                first.Key(first.Control.cmbsearch, Keys.Enter);
                first.UserData.Save();
            }
            using (Host second = new Host(userData))
            {
                // The new host starts in the tree view; only Restore applies the saved flat mode
                // and the "oak" history.
                Assert.True(second.Tree.Visible);
                second.UserData.Restore();
                Assert.Equal(BrowserMode.Flat, second.Browser.ViewMode);
                Assert.True(second.Control.LibBrowserFlatView.Visible);
                Assert.Equal(new[] { "oak" }, Items(second));
            }
        }
    }
}
