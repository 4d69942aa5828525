/*
 * Plays whole games against frmMain from outside, reaching its private fields, menu items and
 * mouse handler by reflection, and answering its modal dialogs with a polling timer. Each test
 * paints a board with known groups, clicks cells and compares Board snapshots against where
 * ColumnsClosed or RowsSlid say each bubble should move. Saved settings and scores are checked by
 * reading bd.xml and bd.xsd straight from disk. Tests run one at a time because they all change
 * the working directory and the static data in BubbleData.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BubbleBreaker.Tests
{
    // Each test plays in a fresh working directory, so bd.xml and bd.xsd start from the defaults.
    public class GameTests : IDisposable
    {
        /// <summary>
        /// The palette the game writes on its first start, as ARGB values.
        /// </summary>
        static readonly int[] DefaultPalette = { Color.Blue.ToArgb(), Color.FromArgb(235, 235, 0).ToArgb(), Color.Red.ToArgb(), Color.FromArgb(200, 0, 200).ToArgb(), Color.FromArgb(0, 255, 0).ToArgb() };
        /// <summary>
        /// Black and gray are in none of the palettes used here, so cells painted with them only
        /// join with each other.
        /// </summary>
        static readonly Color K = Color.Black, G = Color.Gray;
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// home lets Dispose put the working directory back; dir is a new random folder under the
        /// temp path.
        /// </summary>
        readonly string home = Environment.CurrentDirectory, dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        frmMain form;

        public GameTests()
        {
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            // The form closes before the directory is restored, because closing writes the
            // settings into the current working directory.
            if (form != null && !form.IsDisposed) { form.Close(); }
            Environment.CurrentDirectory = home;
            Directory.Delete(dir, true);
        }

        // A program start: a new process has an empty DataSet, then frmMain is shown as Program runs it.
        void Start()
        {
            // Replacing the static DataSet drops whatever an earlier Start loaded, so the new form
            // reads bd.xml from disk again.
            typeof(BubbleData).GetField("ds", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DataSet());
            form = new frmMain();
            form.Show();
        }

        /// <summary>
        /// A wrong field name or type fails with an exception rather than giving a default.
        /// </summary>
        T Get<T>(string name) { return (T)typeof(frmMain).GetField(name, Hidden).GetValue(form); }
        Bubble[,] Bubbles { get { return Get<Bubble[,]>("Bubbles"); } }
        string Status(string label) { return Get<ToolStripStatusLabel>(label).Text; }
        void Menu(string item) { Get<ToolStripMenuItem>(item).PerformClick(); }

        void Click(int row, int col)
        {
            int s = Get<int>("BubbleSize");
            // Calls the protected OnMouseDown at the centre of the cell, taking the grid to start
            // one bubble size in from the left and top: with size 18, row 3, column 5 is hit at
            // (117, 81).
            typeof(Control).GetMethod("OnMouseDown", Hidden).Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, s * (col + 1) + s / 2, s * (row + 1) + s / 2, 0) });
        }

        // Answers the next modal window with this title from inside its message loop.
        static void Answer(string title, Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the message
            // loop of a modal dialog that blocks the test's own call.
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Text == title && o.Visible);
                // The dialog is not open yet, so try again on the next tick.
                if (f == null) { return; }
                // Disposed before answering, so the answer runs once even while its own work pumps
                // messages.
                t.Dispose();
                answer(f);
            };
            t.Start();
        }

        // No two neighbours share a colour, but for the groups set over it.
        void Paint(Func<int, int, Color?> group)
        {
            Color[] palette = Get<Color[]>("ColorsArray");
            for (int r = 0; r < 8; r++)
            {
                for (int c = 0; c < 15; c++)
                {
                    Bubbles[r, c].Alive = true;
                    // With colour index (2r + c) mod 5, a right neighbour differs by 1 and a lower
                    // one by 2, so neither matches: (1, 3) takes colour 0, (1, 4) colour 1 and (2,
                    // 3) colour 2.
                    Bubbles[r, c].color = group(r, c) ?? palette[(2 * r + c) % 5];
                }
            }
        }

        // Group K: column 5 and the two floor cells of column 6, 10 bubbles; pairs G keep the game going.
        void PaintStandardBoard()
        {
            // Column 5 gives eight cells and (6, 6) and (7, 6) the other two; G covers (0, 13),
            // (0, 14), (7, 13) and (7, 14).
            Paint((r, c) => c == 5 || (c == 6 && r > 5) ? K : c > 12 && (r == 0 || r == 7) ? G : (Color?)null);
        }

        // Picks these colours for the first palette bubbles in Change Bubble Colors and presses OK.
        void ChangePalette(int[] palette)
        {
            Answer("Change Bubble Colors", f =>
            {
                for (int x = 0; x < palette.Length; x++)
                {
                    ((frmColors)f).Bubbles[x].color = Color.FromArgb(palette[x]);
                }
                // The accept button closes the dialog with OK, after which frmMain takes the new
                // colours.
                f.AcceptButton.PerformClick();
            });
            Menu("mnuChange");
        }

        int[,] Board()
        {
            int[,] b = new int[8, 15];
            for (int r = 0; r < 8; r++)
            {
                for (int c = 0; c < 15; c++)
                {
                    // Empty cells read 0; an opaque colour's ARGB value has alpha byte 255 and so
                    // is never 0.
                    b[r, c] = Bubbles[r, c].Alive ? Bubbles[r, c].color.ToArgb() : 0;
                }
            }
            return b;
        }

        void AssertFullBoard(int[] palette)
        {
            foreach (Bubble b in Bubbles)
            {
                Assert.True(b.Alive);
                Assert.Contains(b.color.ToArgb(), palette);
            }
        }

        static DataTable Saved(string table)
        {
            DataSet ds = new DataSet();
            // The schema is read first so columns come back typed and the int casts work.
            ds.ReadXmlSchema("bd.xsd");
            ds.ReadXml("bd.xml");
            return ds.Tables[table];
        }

        static int SavedSetting(string name)
        {
            // Indexing [0] throws when the setting is absent.
            return (int)Saved("Settings").Select("Setting='" + name + "'")[0]["Value"];
        }

        // Where each cell's bubble is after the break of group K, or (-1, -1) for an empty cell:
        // when columns close, the columns left of column 5 move right one.
        static Point ColumnsClosed(int r, int c)
        {
            // Column 0 empties as columns 0 to 4 shift right into the gap of column 5, and column
            // 6 keeps six bubbles fallen two rows: (4, 6) holds what was at (2, 6), and (3, 5)
            // what was at (3, 4).
            if (c == 0 || (c == 6 && r < 2)) { return new Point(-1, -1); }
            return c <= 5 ? new Point(r, c - 1) : c == 6 ? new Point(r - 2, 6) : new Point(r, c);
        }

        // When rows slide right, rows 0 and 1 lose columns 5 and 6, and the others column 5.
        static Point RowsSlid(int r, int c)
        {
            // Rows 0 and 1 move right two places and lower rows one, while column 6 below row 1
            // still falls two rows: (0, 6) gets the bubble from (0, 4), (5, 5) the one from (5, 4)
            // and (5, 6) the one from (3, 6).
            int gap = r < 2 ? 2 : 1;
            if (c < gap) { return new Point(-1, -1); }
            return c <= 4 + gap ? new Point(r, c - gap) : c == 6 ? new Point(r - 2, 6) : new Point(r, c);
        }

        static void AssertCell(int[,] before, int[,] after, int r, int c, Point from)
        {
            // An empty origin means the cell must be empty too.
            Assert.Equal(from.X < 0 ? 0 : before[from.X, from.Y], after[r, c]);
        }

        [Fact]
        public void Start_WritesDefaultsAndFillsTheBoard()
        {
            Start();
            // A fresh directory has no bd.xml, so Start writes the defaults: size 18, game type 1,
            // the default palette and one score row for each game type 1 to 4.
            Assert.Equal(18, SavedSetting("BubbleSize"));
            Assert.Equal(1, SavedSetting("GameType"));
            Assert.Equal(DefaultPalette, Enumerable.Range(0, 5).Select(x => SavedSetting("Color" + x)));
            Assert.Equal(new[] { 1, 2, 3, 4 }, Saved("Scores").Rows.Cast<DataRow>().Select(r => (int)r["GameType"]));
            AssertFullBoard(DefaultPalette);
            Assert.Equal("Bubble Breaker - Standard", form.Text);
        }

        [Fact]
        public void Click_SelectsTheGroupAndShowsItsScore()
        {
            Start();
            PaintStandardBoard();
            // Group K shows 90 for ten bubbles and a lone bubble 0, matching n × (n − 1) for these
            // counts.
            Click(3, 5);
            Assert.Equal("Selected: 10", Status("statLink"));
            Assert.Equal(90, Bubbles[3, 5].Score);
            Click(2, 9);
            Assert.Equal("Selected: 1", Status("statLink"));
            Assert.Equal(0, Bubbles[2, 9].Score);
        }

        [Fact]
        public void SecondClick_BreaksTheGroupDropsAndClosesColumns()
        {
            Start();
            PaintStandardBoard();
            int[,] before = Board();
            // The first click selects the group and the second breaks it.
            Click(7, 5);
            Click(7, 5);
            Assert.Equal("Score: 90", Status("statScore"));
            int[,] after = Board();
            for (int r = 0; r < 8; r++)
            {
                for (int c = 0; c < 15; c++)
                {
                    // Every one of the 120 cells is checked, empty ones included.
                    AssertCell(before, after, r, c, ColumnsClosed(r, c));
                }
            }
        }

        [Theory]
        [InlineData("mnuContinuous", "Bubble Breaker - Continuous")]
        [InlineData("mnuShifter", "Bubble Breaker - Shifter")]
        [InlineData("mnuMegaShifter", "Bubble Breaker - Megashifter")]
        public void GameType_TakesEffectAtTheNextNewGame(string item, string title)
        {
            Start();
            // Choosing a mode changes the title only after mnuNew.
            Menu(item);
            Assert.Equal("Bubble Breaker - Standard", form.Text);
            Menu("mnuNew");
            Assert.Equal(title, form.Text);
            PaintStandardBoard();
            int[,] before = Board();
            Click(7, 5);
            Click(7, 5);
            int[,] after = Board();
            // Continuous and Megashifter refill the emptied left column; Shifter leaves it empty.
            bool refill = item != "mnuShifter";
            for (int r = 0; r < 8; r++)
            {
                for (int c = 0; c < 15; c++)
                {
                    if (refill && c == 0)
                    {
                        // The emptied column on the left gets new bubbles from the floor up.
                        Assert.True(r < 7 || after[r, c] != 0);
                    }
                    else if (item == "mnuContinuous")
                    {
                        // Continuous closes columns as Standard does.
                        AssertCell(before, after, r, c, ColumnsClosed(r, c));
                    }
                    else if (!(refill && c == 1 && r < 2))
                    {
                        // Both shifter modes slide rows right; Megashifter skips column 1 in rows
                        // 0 and 1, which RowsSlid expects empty.
                        AssertCell(before, after, r, c, RowsSlid(r, c));
                    }
                }
            }
        }

        [Fact]
        public void NewGame_DealsAFullBoardAtScoreZero()
        {
            Start();
            PaintStandardBoard();
            Click(7, 5);
            Click(7, 5);
            Menu("mnuNew");
            // New resets both the score field and its label.
            Assert.Equal(0, Get<int>("Score"));
            Assert.Equal("Score: 0", Status("statScore"));
            AssertFullBoard(DefaultPalette);
        }

        [Fact]
        public void Undo_RestoresTheLastBreakOnce()
        {
            Start();
            PaintStandardBoard();
            // Breaking a G pair first scores 2, giving Undo an earlier state to return to.
            Click(7, 14);
            Click(7, 14);
            int[,] before = Board();
            Click(7, 5);
            Click(7, 5);
            Assert.Equal(92, Get<int>("Score"));
            // Another selection before Undo: the restored one still breaks for its own score.
            Click(1, 13);
            // Undo restores board, score and MBRK to their values before the K break, then turns
            // itself off.
            Menu("mnuUndo");
            Assert.Equal(before, Board());
            Assert.Equal(2, Get<int>("Score"));
            Assert.Equal(2, Get<int>("MBRK"));
            Assert.Equal("Score: 2", Status("statScore"));
            Assert.False(Get<ToolStripMenuItem>("mnuUndo").Enabled);
            // One click here breaks the restored group again, taking the score back to 92.
            Click(7, 5);
            Assert.Equal(92, Get<int>("Score"));
            // The board that Undo brings back takes a palette change made after the break.
            int[] swapped = { DefaultPalette[1], DefaultPalette[0] };
            ChangePalette(swapped);
            Menu("mnuUndo");
            // Expected: the snapshot with the two swapped colours exchanged cell by cell.
            Assert.Equal(before.Cast<int>().Select(c => c == swapped[0] ? swapped[1] : c == swapped[1] ? swapped[0] : c), Board().Cast<int>());
        }

        [Fact]
        public void BubbleSize_ResizesTheBoard()
        {
            Start();
            foreach (var size in new[] { Tuple.Create("mnuGiant", 30), Tuple.Create("mnuLarge", 25), Tuple.Create("mnuMedium", 23), Tuple.Create("mnuSmall", 18) })
            {
                Menu(size.Item1);
                Assert.Equal(size.Item2, Get<int>("BubbleSize"));
                Assert.Equal(size.Item2, Bubbles[7, 14].Size);
                // The client area is 17 bubbles wide and 10 high plus the status bar, room for 15
                // columns and 8 rows plus two bubbles each way: Giant gives 510 by 300 plus the
                // bar.
                Assert.Equal(new Size(size.Item2 * 17, size.Item2 * 10 + Get<StatusStrip>("barStatus").Height), form.ClientSize);
            }
        }

        [Fact]
        public void LastBreak_EndsTheGameAndKeepsTheStatistics()
        {
            Start();
            // Records one earlier game of type 1, so the statistics after this game count two.
            BubbleData.SaveScore(1, 10, 1, 10, 1);
            // Only the gray cells (7, 12) to (7, 14) form a group, so breaking them for 6 ends the
            // game.
            Paint((r, c) => r == 7 && c > 11 ? G : (Color?)null);
            string shown = null;
            Answer("Game Over!", box =>
            {
                // The message is the first private string field of the box that starts with Game
                // Over!.
                shown = box.GetType().GetFields(Hidden).Select(f => f.GetValue(box) as string).FirstOrDefault(s => s != null && s.StartsWith("Game Over!"));
                box.Close();
            });
            Click(7, 12);
            Click(7, 12);
            // Max score 10 and average 8 = (10 + 6) / 2 combine the earlier game with this one's
            // 6.
            Assert.Equal(new[] { 2, 10, 8, 6 }, new[] { "GamesPlayed", "MaxScore", "AvgScore", "MaxBreak" }.Select(s => BubbleData.GetScore(1, s)));
            Assert.Contains("Games Played (This mode): 2\nScore: 6\nMax Score: 10\nAverage Score: 8\nLargest Break Ever: 6", shown);
            // Undo is off once the game is over.
            Assert.False(Get<ToolStripMenuItem>("mnuUndo").Enabled);
        }

        [Fact]
        public void Closing_KeepsTheSettingsForTheNextStart()
        {
            Start();
            form.Location = new Point(40, 50);
            Menu("mnuShifter");
            Menu("mnuNew");
            Menu("mnuLarge");
            // Closing saves the window position, the chosen game type and the bubble size.
            form.Close();
            Assert.Equal(new[] { 40, 50, 3, 25 }, new[] { "Left", "Top", "GameType", "BubbleSize" }.Select(SavedSetting));
            Start();
            Assert.Equal("Bubble Breaker - Shifter", form.Text);
            Assert.Equal(25, Get<int>("BubbleSize"));
            Assert.Equal(new Point(40, 50), form.Location);
        }

        [Fact]
        public void ChangeColors_RecoloursTheBoardAndKeepsThePalette()
        {
            Start();
            int[,] before = Board();
            // Cancel leaves both the board and the saved palette unchanged.
            Answer("Change Bubble Colors", f => f.CancelButton.PerformClick());
            Menu("mnuChange");
            Assert.Equal(before, Board());
            Assert.Equal(Color.Red.ToArgb(), BubbleData.GetSetting("Color2"));

            // Red becomes orange, and the first two colours swap places.
            int orange = Color.FromArgb(255, 128, 0).ToArgb();
            int[] palette = { DefaultPalette[1], DefaultPalette[0], orange, DefaultPalette[3], DefaultPalette[4] };
            ChangePalette(palette);
            int[,] after = Board();
            foreach (int i in Enumerable.Range(0, 120))
            {
                // Each cell must show the new colour at the same palette index as its old one;
                // cell i is row i / 15, column i % 15.
                Assert.Equal(palette[Array.IndexOf(DefaultPalette, before[i / 15, i % 15])], after[i / 15, i % 15]);
            }
            // GetSetting returns the new colour at once, and after the form closes it is in bd.xml
            // too.
            Assert.Equal(orange, BubbleData.GetSetting("Color2"));
            Menu("mnuNew");
            AssertFullBoard(palette);
            form.Close();
            Assert.Equal(orange, SavedSetting("Color2"));
        }

        [Fact]
        public void Settings_OlderFileGetsDefaultColoursAndUnknownNamesGiveMinusOne()
        {
            // A settings file with no Color rows, to test the fallback to the default palette.
            DataSet old = new DataSet();
            DataTable st = old.Tables.Add("Settings");
            st.Columns.Add("Setting", typeof(string));
            st.Columns.Add("Value", typeof(int));
            foreach (var s in new[] { Tuple.Create("Left", 0), Tuple.Create("Top", 0), Tuple.Create("BubbleSize", 18), Tuple.Create("GameType", 1) })
            {
                st.Rows.Add(s.Item1, s.Item2);
            }
            old.WriteXmlSchema("bd.xsd");
            old.WriteXml("bd.xml");
            Start();
            Assert.Equal(DefaultPalette, Get<Color[]>("ColorsArray").Select(c => c.ToArgb()));
            Assert.Equal(DefaultPalette, Enumerable.Range(0, 5).Select(x => SavedSetting("Color" + x)));
            // An unknown name reads as -1.
            Assert.Equal(-1, BubbleData.GetSetting("NoSuchSetting"));
        }
    }
}
