/*
 * Runs a music-library window. A fixed in-memory song list, built in the constructor, feeds a
 * search that filters by artist text, size side, file type and bitrate. The matches go into a list
 * view whose columns are rebuilt on each search. Menu items then show or hide single columns in
 * place: DecideColumnIndex keeps the fixed order title, artist, size, time, type, bitrate, and one
 * flag per column records which columns are hidden. Tree nodes whose header matches a song title
 * fill the detail text boxes, with songShown carrying state between the bubbling calls. Other
 * handlers expand or collapse the tree, toggle toolbar buttons, open dialogs, drag the window and
 * trim the toolbar's overflow area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace Music_Store_WPF_Mockup_New
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Catalogue built once by GenerateSongs. Search and DisplaySongInfo both read it, and
        /// neither changes it.
        /// </summary>
        private List<Song> songs;
        /// <summary>
        /// Distinct artist names in first-seen order, filled from songs by GetArtists.
        /// </summary>
        private List<string> artists;
        /// <summary>
        /// Each of these five flags is true while its column is out of the grid, whether removed by
        /// HideColumn or, for size and time, hidden from startup. ShowColumn clears a flag when it
        /// inserts that column, and acts only while at least one flag is true.
        /// </summary>
        private bool artistFlag = false;
        private bool sizeFlag = false;
        private bool timeFlag = false;
        private bool typeFlag = false;
        private bool bitrateFlag = false;
        /// <summary>
        /// True from the moment a song's details are shown until the bubbling reaches the root
        /// node. While it is true, non-song nodes leave the details alone.
        /// </summary>
        private bool songShown = false;

        public MainWindow()
        {
            InitializeComponent();
            // The size and time columns start hidden, so ShowColumn may insert them. These are
            // set here, not where the fields are declared, for the reason told in ShowColumn.
            sizeFlag = true;
            timeFlag = true;
            // GenerateSongs must run first, because GetArtists walks songs and would otherwise
            // meet a null list.
            GenerateSongs();
            GetArtists();
        }

        /// <summary>
        /// Each type must be spelled exactly as Search's filter strings (mp3, wma, acc), and each
        /// size is compared with 4000 in Search. Each title must equal a tree header, ignoring
        /// case, for DisplaySongInfo to find it, so characters such as the curly apostrophes have
        /// to match too.
        /// </summary>
        private void GenerateSongs()
        {
            songs = new List<Song>();
            songs.Add(new Song("Autumn Leaves", "Miles Davis", 3966, "5:23", "mp3", 128));
            songs.Add(new Song("Besame Mucho", "Diana Krall", 1751, "4:54", "wma", 128));
            songs.Add(new Song("Blown Away", "Carrie Underwood", 7454, "5:19", "mp3", 192));
            songs.Add(new Song("Dark Side of the Moon", "Pink Floyd", 6114, "5:12", "mp3", 192));
            songs.Add(new Song("Evil Ways", "Santana", 2843, "4:30", "acc", 192));
            songs.Add(new Song("I Shot the Sheriff", "Bob Marley", 5678, "5:19", "mp3", 192));
            songs.Add(new Song("I’m Yours", "Jason Mraz", 5513, "5:49", "mp3", 192));
            songs.Add(new Song("La Vie en Rose", "Louis Armstrong", 3678, "3:42", "acc", 112));
            songs.Add(new Song("My Favorite Things", "John Coltrane", 5642, "4:12", "mp3", 160));
            songs.Add(new Song("Now’s the Time", "Charlie Parker", 5443, "5:32", "acc", 128));
            songs.Add(new Song("So What", "Miles Davis", 8620, "9:19", "mp3", 128));
            songs.Add(new Song("Stereo Hearts", "Adam Levine", 2500, "5:44", "mp3", 128));
            songs.Add(new Song("(Stronger) What Doesn’t Kill You", "Kelly Clarkson", 3566, "5:44", "wma", 128));
            songs.Add(new Song("Sugar", "Stanley Turrentine", 1765, "5:30", "mp3", 128));
            songs.Add(new Song("You Know I’m No Good", "Amy Winehouse", 3566, "3:44", "mp3", 192));
            songs.Add(new Song("Voulez Vous", "Abba", 6000, "6:44", "wma", 128));
            songs.Add(new Song("Where Have You Been", "Rihanna", 7000, "6:00", "mp3", 160));
        }

        /// <summary>
        /// Rebuilds the list from scratch and keeps the first occurrence of each name, using an
        /// exact, case-sensitive Contains check. With the catalogue above, the two Miles Davis
        /// songs give one entry, so 17 songs yield 16 names.
        /// </summary>
        private void GetArtists()
        {
            artists = new List<string>();

            foreach (Song s in songs)
            {
                if (!artists.Contains(s.Artist))
                {
                    artists.Add(s.Artist);
                }
            }
        }

        /// <summary>
        /// Sets IsExpanded on each listed node and on the root. A node that is not listed here
        /// keeps its state, so this list and the one in CollapseAll must be kept in step.
        /// </summary>
        private void ExpandAll(object sender, RoutedEventArgs e)
        {
            MilesDavisTVI.IsExpanded = true;
            DianaKrallTVI.IsExpanded = true;
            CarrieUnderwoodTVI.IsExpanded = true;
            PinkFloydTVI.IsExpanded = true;
            SantanaTVI.IsExpanded = true;
            BobMarleyTVI.IsExpanded = true;
            JasonMrazTVI.IsExpanded = true;
            LouisArmstrongTVI.IsExpanded = true;
            JohnColtraneTVI.IsExpanded = true;
            CharlieParkerTVI.IsExpanded = true;
            AdamLevineTVI.IsExpanded = true;
            KellyClarksonTVI.IsExpanded = true;
            StanleyTurentineTVI.IsExpanded = true;
            AmyWinehouseTVI.IsExpanded = true;
            AbbaTVI.IsExpanded = true;
            RhihannaTVI.IsExpanded = true;
            MusicTVI.IsExpanded = true;
        }

        /// <summary>
        /// Mirror of ExpandAll over the same node list.
        /// </summary>
        private void CollapseAll(object sender, RoutedEventArgs e)
        {
            MilesDavisTVI.IsExpanded = false;
            DianaKrallTVI.IsExpanded = false;
            CarrieUnderwoodTVI.IsExpanded = false;
            PinkFloydTVI.IsExpanded = false;
            SantanaTVI.IsExpanded = false;
            BobMarleyTVI.IsExpanded = false;
            JasonMrazTVI.IsExpanded = false;
            LouisArmstrongTVI.IsExpanded = false;
            JohnColtraneTVI.IsExpanded = false;
            CharlieParkerTVI.IsExpanded = false;
            AdamLevineTVI.IsExpanded = false;
            KellyClarksonTVI.IsExpanded = false;
            StanleyTurentineTVI.IsExpanded = false;
            AmyWinehouseTVI.IsExpanded = false;
            AbbaTVI.IsExpanded = false;
            RhihannaTVI.IsExpanded = false;
            MusicTVI.IsExpanded = false;
        }

        private void Search(object sender, RoutedEventArgs e)
        {
            // Lower-cased once so the artist match below ignores case. The match is a substring
            // test, so "miles" matches "Miles Davis".
            string artistFilter = ArtistTextBox.Text.ToLower();

            // IsChecked is nullable, and these casts assume the radio buttons are never
            // indeterminate. When anySize is false, smallerThan4mb picks which side of 4000 is
            // kept.
            bool anySize = (bool)AnySizeRadioButton.IsChecked;
            bool smallerThan4mb = (bool)Smaller4KRadioButton.IsChecked;
            
            List<string> typeFilter = new List<string>();
            // No box checked means no type restriction, so all three types are allowed. Only an
            // explicit false counts here: if one box is left indeterminate while the others are
            // false, control goes to the else branch, which adds nothing, and every song then
            // fails the type test.
            if (mp3CheckBox.IsChecked == false && wmaCheckBox.IsChecked == false && accCheckBox.IsChecked == false)
            {
                typeFilter.Add("mp3");
                typeFilter.Add("wma");
                typeFilter.Add("acc");
            }
            else
            {
                if (mp3CheckBox.IsChecked == true)
                {
                    typeFilter.Add("mp3");
                }
                if (wmaCheckBox.IsChecked == true)
                {
                    typeFilter.Add("wma");
                }
                if (accCheckBox.IsChecked == true)
                {
                    typeFilter.Add("acc");
                }
            }

            // A value of 0 stands for any bitrate. Otherwise the first three characters of the
            // combo text are parsed, so an entry reading "192 ..." filters on 192. Every entry
            // must therefore start with three digits, or Substring or Parse throws.
            int bitrateFilter = BitrateComboBox.Text == String.Empty ? 0 : int.Parse(BitrateComboBox.Text.Substring(0,3));
            

            List<Song> resultList = new List<Song>();
            foreach (Song s in songs)
            {
                // In the any-size branch, artist, type and bitrate must all match. When anySize is
                // true and one of these tests fails, the else-if below is skipped, because it
                // requires !anySize.
                if(anySize && ( (s.Artist.ToLower().IndexOf(artistFilter) >= 0 || artistFilter == String.Empty) && typeFilter.Contains(s.Type) && (s.Bitrate == bitrateFilter || bitrateFilter == 0)))
                {
                    resultList.Add(s);
                }
                else if(!anySize && ( (s.Artist.ToLower().IndexOf(artistFilter) >= 0 || artistFilter == String.Empty)))
                {
                    // The selected radio button must match which side of 4000 Kb the size falls on.
                    // With "Smaller" checked, a 3566 song passes and 5443 fails. With "Larger"
                    // checked, the reverse holds.
                    if (smallerThan4mb == (s.Size < 4000) && typeFilter.Contains(s.Type))
                    {
                        // Bitrate is tested last, with the same rule as in the any-size branch.
                        if (s.Bitrate == bitrateFilter || bitrateFilter == 0)
                        {
                            resultList.Add(s);
                        }
                    }
                }
            }
            // The list view gets the new list through its DataContext, which replaces the previous
            // result list.
            SongsListView.DataContext = resultList;

            if (resultList.Count == 0)
            {
                // With no matches, a modal dialog is shown, and after it closes the column menu
                // items are disabled. A later search with results enables them again.
                NoResults nr = new NoResults();
                nr.ShowDialog();
                ShowArtist.IsEnabled = false;
                ShowSize.IsEnabled = false;
                ShowTime.IsEnabled = false;
                ShowType.IsEnabled = false;
                ShowBitrate.IsEnabled = false;
            }
            else
            {
                ShowArtist.IsEnabled = true;
                ShowSize.IsEnabled = true;
                ShowTime.IsEnabled = true;
                ShowType.IsEnabled = true;
                ShowBitrate.IsEnabled = true;
            }

            // The grid is rebuilt on every search from the menu's check states, in the fixed
            // column order, which replaces any columns added or removed by hand before.
            GridView gv = new GridView();
            // Title is always column 0. DecideColumnIndex relies on this when it starts counting
            // insert positions at 1.
            gv.Columns.Add(CreateColumn("title"));
            if ((bool)ShowArtist.IsChecked)
            {
                gv.Columns.Add(CreateColumn("artist"));
            }
            if ((bool)ShowSize.IsChecked)
            {
                gv.Columns.Add(CreateColumn("size"));
            }
            if ((bool)ShowTime.IsChecked)
            {
                gv.Columns.Add(CreateColumn("time"));
            }
            if ((bool)ShowType.IsChecked)
            {
                gv.Columns.Add(CreateColumn("type"));
            }
            if ((bool)ShowBitrate.IsChecked)
            {
                gv.Columns.Add(CreateColumn("bitrate"));
            }
            // Assigning a new View drops the previous GridView, so later ShowColumn and HideColumn
            // calls work on this new column collection.
            SongsListView.View = gv;
        }
        /// <summary>
        /// Opens the about dialog modally; ShowDialog returns only once the dialog is closed.
        /// </summary>
        private void About(object sender, RoutedEventArgs e)
        {
            AboutDialog ad = new AboutDialog();
            ad.ShowDialog();
        }

        private void Close(object sender, RoutedEventArgs e)
        {
            // Ends the process at once with exit code 0, instead of going through the normal
            // window shutdown.
            System.Environment.Exit(0);
        }

        private void DisplaySongInfo(object sender, RoutedEventArgs e)
        {
            // A header that is not a string becomes null, so no song matches and the node is
            // treated like an artist or root node.
            string header = (sender as TreeViewItem).Header as string;
            Song chosenSong = null;
            // Linear search for the first song whose title equals the header, ignoring case.
            // Because of the break, a duplicate title would resolve to the earlier entry.
            foreach (Song s in songs)
            {
                if (!String.IsNullOrEmpty(header) && header.ToLower() == s.Title.ToLower())
                {
                    chosenSong = s;
                    break;
                }
            }

            if (chosenSong != null)
            {
                TitleTextBox.Text = chosenSong.Title;
                SongArtistTextBox.Text = chosenSong.Artist;
                // Size and bitrate are numbers and are shown with ToString, while time is already
                // a string such as "5:23".
                SizeTextBox.Text = chosenSong.Size.ToString();
                TimeTextBox.Text = chosenSong.Time;
                TypeTextBox.Text = chosenSong.Type;
                BitrateTextBox.Text = chosenSong.Bitrate.ToString();
                // songShown stops the bubbling calls from the artist and root nodes from wiping
                // the details just filled in.
                songShown = true;
            }
            else
            {
                // Reached for nodes that are not songs. The details are cleared only when no song
                // was shown earlier in the same bubbling pass.
                if (!songShown)
                {
                    TitleTextBox.Text = String.Empty;
                    SongArtistTextBox.Text = String.Empty;
                    SizeTextBox.Text = String.Empty;
                    TimeTextBox.Text = String.Empty;
                    TypeTextBox.Text = String.Empty;
                    BitrateTextBox.Text = String.Empty;
                }
            }
            // The root is the last node the event bubbles through, so songShown is reset here.
            // After that, selecting an artist node directly clears the details.
            if (!String.IsNullOrEmpty(header) && header.ToLower() == "music")
            {
                songShown = false;
            }
        }

        private void SearchTab_GotFocus(object sender, RoutedEventArgs e)
        {
            // The toolbar search button is usable only while the search tab holds focus; the
            // LostFocus handler below turns it off again.
            SearchTBButton.IsEnabled = true;
        }

        private void SearchTab_LostFocus(object sender, RoutedEventArgs e)
        {
            SearchTBButton.IsEnabled = false;
        }

        private void ShowButton(object sender, RoutedEventArgs e)
        {
            // Headers are compared in lower case. The About and Close items change their
            // buttons' visibility, and other headers are logged.
            if (((sender as MenuItem).Header as string).ToLower() == "about button")
            {
                AboutTBButton.Visibility = System.Windows.Visibility.Visible;
            }
            else if (((sender as MenuItem).Header as string).ToLower() == "close button")
            {
                CloseTBButton.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Any other header leaves the toolbar unchanged and only writes a console message.
                Console.WriteLine("Unpexpected button");
            }
        }

        private void HideButton(object sender, RoutedEventArgs e)
        {
            // Counterpart of ShowButton. Collapsed removes the button from the toolbar's layout,
            // not only from view.
            if (((sender as MenuItem).Header as string).ToLower() == "about button")
            {
                AboutTBButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (((sender as MenuItem).Header as string).ToLower() == "close button")
            {
                CloseTBButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                Console.WriteLine("Unpexpected button");
            }
        }

        private void ShowColumn(object sender, RoutedEventArgs e)
        {
            // Checked fires during InitializeComponent for items marked IsChecked in XAML, while
            // SongsListView.View is still null. The flags are false at that point, so nothing is
            // dereferenced. After that, a column is inserted while one is hidden: size and time
            // start hidden, the others once HideColumn removes them.
            if(artistFlag || sizeFlag || timeFlag || typeFlag || bitrateFlag)
            {
                string header = (sender as MenuItem).Header as string;

                // Unlike ShowButton, these headers are matched exactly and with case, so the menu
                // item text must read precisely as in these cases.
                switch(header)
                {
                    // With the artist column absent, DecideColumnIndex returns 1, which places it
                    // right after the title.
                    case "Show artist":
                        (SongsListView.View as GridView).Columns.Insert(DecideColumnIndex("artist"), CreateColumn("artist"));
                        artistFlag = false;
                        break;
                    case "Show file size":
                        (SongsListView.View as GridView).Columns.Insert(DecideColumnIndex("size"), CreateColumn("size"));
                        sizeFlag = false;
                        break;
                    case "Show playing time":
                        (SongsListView.View as GridView).Columns.Insert(DecideColumnIndex("time"), CreateColumn("time"));
                        timeFlag = false;
                        break;
                    case "Show file type":
                        (SongsListView.View as GridView).Columns.Insert(DecideColumnIndex("type"), CreateColumn("type"));
                        typeFlag = false;
                        break;
                    // Bitrate is appended at the end, because DecideColumnIndex returns the column
                    // count for it when it is absent.
                    case "Show bitrate":
                        (SongsListView.View as GridView).Columns.Insert(DecideColumnIndex("bitrate"), CreateColumn("bitrate"));
                        bitrateFlag = false;
                        break;
                    default:
                        Console.WriteLine("Unexpected column");
                        break;
                }
            }
        }

        private void HideColumn(object sender, RoutedEventArgs e)
        {
            // Uses the same headers as ShowColumn. For a column that is present, DecideColumnIndex
            // returns its current position, so RemoveAt takes out exactly that column.
            string header = (sender as MenuItem).Header as string;

            switch (header)
            {
                case "Show artist":
                    (SongsListView.View as GridView).Columns.RemoveAt(DecideColumnIndex("artist"));
                    // Setting the flag lets a later ShowColumn call put the column back.
                    artistFlag = true;
                    break;
                case "Show file size":
                    (SongsListView.View as GridView).Columns.RemoveAt(DecideColumnIndex("size"));
                    sizeFlag = true;
                    break;
                case "Show playing time":
                    (SongsListView.View as GridView).Columns.RemoveAt(DecideColumnIndex("time"));
                    timeFlag = true;
                    break;
                case "Show file type":
                    (SongsListView.View as GridView).Columns.RemoveAt(DecideColumnIndex("type"));
                    typeFlag = true;
                    break;
                case "Show bitrate":
                    (SongsListView.View as GridView).Columns.RemoveAt(DecideColumnIndex("bitrate"));
                    bitrateFlag = true;
                    break;
                default:
                    Console.WriteLine("Unexpected column");
                    break;
            }
        }

        /// <summary>
        /// Builds one column bound to the Song property of the same name. The header texts here
        /// must stay identical to those in DecideColumnIndex, which finds columns by header text.
        /// </summary>
        private GridViewColumn CreateColumn(string col)
        {
            GridViewColumn gvc = new GridViewColumn();
            switch (col.ToLower())
            {
                case "title":
                    gvc.Header = "Title";
                    gvc.Width = 150;
                    gvc.DisplayMemberBinding = new Binding("Title");
                    break;
                case "artist":
                    gvc.Header = "Artist";
                    gvc.Width = 100;
                    gvc.DisplayMemberBinding = new Binding("Artist");
                    break;
                // With no Width set, this column and the ones below keep the GridViewColumn
                // default, which sizes them to their content.
                case "size":
                    gvc.Header = "File size (Kb)";
                    gvc.DisplayMemberBinding = new Binding("Size");
                    break;
                case "time":
                    gvc.Header = "Playing time";
                    gvc.DisplayMemberBinding = new Binding("Time");
                    break;
                case "type":
                    gvc.Header = "File type";
                    gvc.DisplayMemberBinding = new Binding("Type");
                    break;
                case "bitrate":
                    gvc.Header = "Bitrate (Hz)";
                    gvc.DisplayMemberBinding = new Binding("Bitrate");
                    break;
                // An unknown name yields a blank column with no header or binding, after a console
                // message.
                default:
                    Console.WriteLine("Unexpected column");
                    break;
            }
            return gvc;
        }

        /// <summary>
        /// If a column with the matching header exists, returns its current index, which HideColumn
        /// relies on. Otherwise returns the index at which to insert the column so the order stays
        /// title, artist, size, time, type, bitrate.
        /// </summary>
        private int DecideColumnIndex(string col)
        {
            string name = String.Empty;
            switch(col.ToLower())
            {
                case "artist":
                    name = "Artist";
                    break;
                case "size":
                    name = "File size (Kb)";
                    break;
                case "time":
                    name = "Playing time";
                    break;
                case "type":
                    name = "File type";
                    break;
                case "bitrate":
                    name = "Bitrate (Hz)";
                    break;
                default:
                    Console.WriteLine("Unexpected column");
                    break;
            }

            GridViewColumnCollection gvcc;
            gvcc = (SongsListView.View as GridView).Columns;
            for(int i = 0; i < gvcc.Count; i++)
            {
                // Exact, case-sensitive comparison on the header text.
                if (gvcc.ElementAt(i).Header as string == name)
                {
                    return i;
                }
            }

            // Insert positions start at 1 because the title column sits at 0. Artist always goes
            // right after the title and bitrate always at the end, so neither needs the scan
            // below.
            int index = 1;
            if(col.ToLower() == "artist") { return index; }
            if(col.ToLower() == "bitrate") { return gvcc.Count(); }

            bool hasArtist = false;
            bool hasSize = false;
            bool hasTime = false;

            for (int i = 0; i < gvcc.Count; i++)
            {
                string tempHeader = gvcc.ElementAt(i).Header as string;
                if (tempHeader == "Artist") {hasArtist = true;}
                if (tempHeader == "File size (Kb)") {hasSize = true;}
                if (tempHeader == "Playing time") {hasTime = true;}
            }

            // Each present column that comes earlier in the fixed order moves the position one
            // further. Example: with Title, Artist, Playing time and Bitrate shown, size gets 1 +
            // 1 = 2 and type gets 1 + 1 + 1 = 3, which lands just before Bitrate.
            switch (col.ToLower())
            {
                case "size":
                    if (hasArtist) { index++; }
                    break;
                case "time":
                    if (hasArtist) { index++; }
                    if (hasSize) { index++; }
                    break;
                case "type":
                    if (hasArtist) { index++; }
                    if (hasSize) { index++; }
                    if (hasTime) { index++; }
                    break;
                default:
                    Console.WriteLine("Unexpected column");
                    break;
            }
            return index;
        }
        /// <summary>
        /// Has no body, so resizing is left entirely to layout.
        /// </summary>
        private void Window_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {
            
        }

        private void Window_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence this check. With it, pressing
            // on any part of the window that doesn't handle the event itself moves the window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void ToolBar_Loaded_1(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;
            // FindName looks up named parts inside the toolbar's template. The null checks let a
            // template that lacks these parts pass untouched.
            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                // Collapsing the overflow grid hides the overflow arrow and frees its space.
                overflowGrid.Visibility = Visibility.Collapsed;
            }
            var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
            if (mainPanelBorder != null)
            {
                // Thickness() is zero on every side, which removes the margin the template keeps
                // around the main panel.
                mainPanelBorder.Margin = new Thickness();
            }
        }

        /// <summary>
        /// Has no body; the song data is already built in the constructor.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Has no body. Search reads AnySizeRadioButton.IsChecked when it runs, so checking the
        /// button takes effect only at the next search.
        /// </summary>
        private void AnySizeRadioButton_Checked_1(object sender, RoutedEventArgs e)
        {

        }

    }
}
