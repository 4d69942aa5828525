/*
 * Runs a Bubble Breaker board on a WinForms form: an 8-row by 15-column grid of Bubble objects is
 * drawn into an off-screen bitmap, which is then copied to the window. A first click on a bubble
 * finds its same-colour group through FindLinks and FindLinks2 and outlines it. A second click on
 * the same bubble scores the group, saves the board for a one-step undo, and runs KillBubbles,
 * which empties the group, drops bubbles down and, depending on the game mode, shifts rows or
 * columns right and adds new columns. SearchLinks then decides whether the game is over, and
 * EndGame adds the result to the per-mode statistics kept by BubbleData. Settings are read from
 * BubbleData on load and written back on closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BubbleBreaker
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Bubble the timer redraws while it hovers, as X = row and Y = column; it starts at row 4,
        /// column 7.
        /// </summary>
        Point ArrowBubble = new Point(4, 7);
        Point UndoArrowBubble = new Point(4, 7);
        /// <summary>
        /// Indexed [row, column], 8 by 15. The shifting methods move the Bubble references
        /// themselves between cells, so the object in a cell can change during a break.
        /// </summary>
        Bubble[,] Bubbles;
        /// <summary>
        /// Holds its own 120 objects; CopyBubbles copies fields into them, so the undo board never
        /// shares objects with Bubbles even after references are shuffled.
        /// </summary>
        Bubble[,] UndoBubbles;
        Random rnd = new Random(DateTime.Now.Second);
        /// <summary>
        /// X is the row and Y the column. An X of 30 means nothing is selected; MouseDown only
        /// clears the old Hover when X is below 30.
        /// </summary>
        Point CurrentBubble = new Point(30, 0);
        /// <summary>
        /// Size of the group found by the last FindLinks, counting the selected bubble itself.
        /// </summary>
        int LinkCount;
        Color[] ColorsArray = new Color[5];
        /// <summary>
        /// GA draws straight to the window, while BM and oGA form an off-screen buffer; each frame
        /// is built in BM and copied to the window in one call.
        /// </summary>
        Graphics GA;
        Bitmap BM;
        Graphics oGA;
        /// <summary>
        /// An all-zero rectangle: no edge of the bubble gets a border.
        /// </summary>
        Rectangle NoBorder=new Rectangle(0,0,0,0);
        /// <summary>
        /// Mode of the game in play: 1 Standard, 2 Continuous, 3 Shifter, 4 Mega Shifter, matching
        /// NewGame's titles. GameModeTemp holds the menu choice until NewGame copies it here.
        /// </summary>
        int GameMode = 1;
        int GameModeTemp=1;
        int BubbleSize=18;
        int Score;
        int UndoScore;
        /// <summary>
        /// Set while KillBubbles animates and after the game ends. Pause calls
        /// Application.DoEvents, which can dispatch clicks, so MouseDown must ignore input while
        /// this is true.
        /// </summary>
        bool Breaking;
        /// <summary>
        /// Highest single-break score in the current game; UndoMBRK keeps its value from before the
        /// last break.
        /// </summary>
        int MBRK;
        int UndoMBRK;
        public frmMain()
        {
            InitializeComponent();
              
        }
        private void frmMain_Load(object sender, EventArgs e)
        {
            // BubbleData must be initialised before any GetSetting call below.
            BubbleData.Initialize();               
            GA = this.CreateGraphics();
            GA.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            GA.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // The buffer is sized from the window at load time, before ChangeBubbleSize resizes
            // the form.
            BM=new Bitmap(this.Width,this.Height);
            oGA = Graphics.FromImage(BM);
            oGA.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            oGA.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            BubbleSize = BubbleData.GetSetting("BubbleSize");
            SwitchGameMode(BubbleData.GetSetting("GameType"));
            this.Location = new Point(BubbleData.GetSetting("Left"), BubbleData.GetSetting("Top"));
            // When the first colour setting reads as -1, AddColors runs before the five colours
            // are read back.
            if (BubbleData.GetSetting("Color0") == -1)
            {
                BubbleData.AddColors();
            }
            for (var x = 0; x < 5; x++)
            {
                // Color.FromArgb(int) unpacks the stored 32-bit ARGB value that mnuChange saves
                // with ToArgb.
                ColorsArray[x] = Color.FromArgb(BubbleData.GetSetting("Color" + x.ToString()));
            }
            Bubbles = new Bubble[8, 15];
            UndoBubbles = new Bubble[8, 15];
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 15; y++)
                {
                    Bubbles[x, y] = new Bubble();
                    UndoBubbles[x, y] = new Bubble();
                }
            }
            // Needs the arrays and oGA to exist, because it sets each bubble's size and redraws.
            ChangeBubbleSize(BubbleSize);
            NewGame();
            
            tmr.Enabled = true;
           
        }
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any exception while saving shows the message, and the form still closes.
            try
            {
                BubbleData.SaveSetting("Left", this.Left);
                BubbleData.SaveSetting("Top", this.Top);
                // Saves the mode of the game being played, not a menu choice still waiting for the
                // next new game.
                BubbleData.SaveSetting("GameType", GameMode);
                BubbleData.SaveSetting("BubbleSize", BubbleSize);
                BubbleData.SaveData();
            }
            catch { MessageBox.Show("Error saving settings. Please save the program to a location you can write to.");}
        }
        private void frmMain_Paint(object sender, PaintEventArgs e)
        {
            // Paints from the buffer through the stored window Graphics instead of e.Graphics;
            // together with the empty OnPaintBackground, this avoids clearing the window first.
            GA.DrawImage(BM, 0, 0);
        }

        private void frmMain_MouseDown(object sender, MouseEventArgs e)
        {
            if (Breaking==true){return;}
            // The board starts one cell in from the form's edge. With size 18, the accepted range
            // is 18 to 288 across and 18 to 162 down.
            if (e.X < BubbleSize || e.Y < BubbleSize || e.X >BubbleSize*16 || e.Y >BubbleSize*9){return;}
            // Converts pixels to a row, and the next line to a column, subtracting one for the
            // margin. At size 18, a click at (40, 60) gives column (40-4)/18-1 = 1 and row
            // (60-6)/18-1 = 2.
            int y=(e.Y-e.Y%BubbleSize)/BubbleSize-1;
            int x=(e.X-e.X%BubbleSize)/BubbleSize-1;
            // A click exactly on the right or bottom limit gives column 15 or row 8, so those are
            // rejected here.
            if (x > 14 || y > 7 ) { return; }
            if(Bubbles[y,x].Alive==false){return;}//Fix for end game boxes unclickable
            if (y == CurrentBubble.X && x == CurrentBubble.Y)
            {
                // A second click on a single bubble (LinkCount 1) does nothing.
                if (LinkCount > 1)
                {                   
                    //Code to do links and score        
                    CopyBubbles(Bubbles, UndoBubbles);
                    // The undo snapshot is taken before KillBubbles, so Undo brings back the board
                    // with this group still selected.
                    UndoScore = Score;
                    UndoMBRK = MBRK;
                    UndoArrowBubble = ArrowBubble;
                    mnuUndo.Enabled = true;
                    // CalcScore gives n*(n-1), so a group of 5 adds 20.
                    Score = Score + CalcScore(LinkCount);
                    if (CalcScore(LinkCount) > MBRK) { MBRK = CalcScore(LinkCount); }
                    statScore.Text = "Score: " + Score.ToString(@"#,###,##0");
                    statLink.Text = "";
                    KillBubbles();
                    if (SearchLinks() == false)
                    {//if no more possible chanins then end game                        
                        // Breaking stays true after the game ends, so clicks are ignored until
                        // NewGame clears it.
                        Breaking = true; 
                        EndGame();
                    }
                    statLink.Text = "Selected: 0";
                }
            }
            else
            {
                // Clear the previous selection's Hover so that only one bubble is animated by the
                // timer.
                if(CurrentBubble.X < 30)
                {                    
                    Bubbles[CurrentBubble.X, CurrentBubble.Y].Hover = false;
                    
                }
                    CurrentBubble.X = y;
                    CurrentBubble.Y = x;
                    ArrowBubble = CurrentBubble;                
                    Bubbles[y, x].Hover = true;
                    FindLinks();
                    // The clicked bubble keeps its group's score value, which is 0 for a lone
                    // bubble.
                    Bubbles[y, x].Score=CalcScore(LinkCount);
                    DrawBubbles();
                    if (LinkCount > 1)
                    {
                        statLink.Text = "Selected: " + LinkCount.ToString();
                    }
                    else 
                    {
                        statLink.Text = "Selected: 1";
                    }
               }                
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
           //no background drawing to avoid flash
        }
        /// <summary>
        /// Refills the whole grid with random live bubbles; Score and MBRK are not reset here, so
        /// callers reset them first.
        /// </summary>
        private void NewGame()
        {            
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 15; y++)
                {
                    Bubbles[x, y].Alive = true;
                    Bubbles[x, y].color = RandomColor();
                    Bubbles[x, y].RightShift = false;
                    Bubbles[x, y].Blink=false;
                    Bubbles[x, y].Hover = false;
                    Bubbles[x, y].Size = BubbleSize;
                }
            }

            UndoScore = 0;
            UndoMBRK = 0;
            mnuUndo.Enabled = false;
            // A mode picked from the menu takes effect only here.
            GameMode = GameModeTemp;
            switch (GameMode)
            {
                case 1:
                    this.Text = "Bubble Breaker - Standard";
                    break;
                case 2:
                    this.Text = "Bubble Breaker - Continuous";
                    break;
                case 3:
                    this.Text = "Bubble Breaker - Shifter";
                    break;
                case 4:
                    this.Text = "Bubble Breaker - Megashifter";
                    break;
            } 
            Breaking=false;
            // Copies the fresh board into the undo board so both start the same.
            CopyBubbles(Bubbles,UndoBubbles);
            DrawBubbles();
        }
        private void DrawBubbles() 
        {
            Point BubbleLocation = new Point();
                oGA.Clear(Color.DarkGray);                
                // The white board area and its 3-pixel black frame start 3 pixels before the first
                // cell and extend 3 pixels past 15 by 8 cells.
                oGA.FillRectangle(Brushes.White, new Rectangle(BubbleSize - 3, BubbleSize - 3, (BubbleSize) * 15 + 3, (BubbleSize) * 8 + 3));
                using (Pen BorderPen = new Pen(Brushes.Black, 3)) { oGA.DrawRectangle(BorderPen, new Rectangle(BubbleSize - 3, BubbleSize - 3, (BubbleSize) * 15 + 3, (BubbleSize) * 8 + 3)); }
                
                for (int x = 0; x < 8; x++)
                {
                    for (int y = 0; y < 15; y++)
                    {
                        // Row becomes the vertical position and column the horizontal one, each
                        // shifted one cell for the margin.
                        BubbleLocation.Y = (BubbleSize * (x + 1));
                        BubbleLocation.X = (BubbleSize * (y + 1));
                        Bubbles[x, y].Draw(BubbleLocation, oGA);
                    }
                }
                GA.DrawImage(BM, 0, 0);
        }
        private Color RandomColor() { return ColorsArray[rnd.Next(0, 5)]; }
        /// <summary>
        /// Resets every bubble's Blink and Border, marks the selected bubble, then lets FindLinks2
        /// mark its whole group. Borders are computed only after the group is complete, because
        /// each border depends on which neighbours are in the group.
        /// </summary>
        private void FindLinks()
        {           
            LinkCount = 1; //Count current bubble            
            foreach (Bubble CurBub in Bubbles)
            {
                CurBub.Blink = false;
                CurBub.Border = NoBorder;
            }
            Bubbles[CurrentBubble.X, CurrentBubble.Y].Blink = true;
            FindLinks2(CurrentBubble.X, CurrentBubble.Y, Bubbles[CurrentBubble.X, CurrentBubble.Y]);
            //Code for showing links
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 15; y++)
                {
                    if(Bubbles[x,y].Blink==true)
                    {
                        Bubbles[x,y].Border=CheckBorder(x,y);                        
                    }
                }
            }
        }
        /// <summary>
        /// Uses the rectangle's four fields as flags for the four sides: X for above, Y for left,
        /// Height for below and Width for right. A field is 1 when that side is the board edge or a
        /// neighbour outside the group. A lone bubble at row 0, column 0 gets 1 in all four.
        /// </summary>
        private Rectangle CheckBorder(int x, int y) 
        {
            Rectangle TempRect=new Rectangle();
            TempRect.X=x==0?1:0;
            TempRect.Y=y==0?1:0;
            TempRect.Height=x==7?1:0;
            TempRect.Width=y==14?1:0;          
            if (x > 0) { TempRect.X = Bubbles[x - 1, y].Blink ? TempRect.X : 1; }
            if (x < 7) { TempRect.Height = Bubbles[x + 1, y].Blink ? TempRect.Height : 1; }            
            if (y > 0) { TempRect.Y = Bubbles[x, y - 1].Blink ? TempRect.Y : 1; }            
            if (y < 14) { TempRect.Width = Bubbles[x, y + 1].Blink ? TempRect.Width : 1; }
            return TempRect;
        }
        /// <summary>
        /// Compares colours only: any live bubble with a same-coloured neighbour above, below, left
        /// or right means a move remains.
        /// </summary>
        private bool SearchLinks()
        {
            //Used at end of turn to find out if any links are possible.
            //This is easier than searching every move
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 15; y++)
                {                    
                    Bubble CurBub = Bubbles[x, y];
                    if (CurBub.Alive == true)
                    {
                        if (x > 0 && Bubbles[x - 1, y].color == CurBub.color) { return true; }
                        if (x < 7 && Bubbles[x + 1, y].color == CurBub.color) { return true; }
                        if (y > 0 && Bubbles[x, y - 1].color == CurBub.color) { return true; }
                        if (y < 14 && Bubbles[x, y + 1].color == CurBub.color) { return true; }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Depth-first flood fill over the four neighbours. Blink marks visited cells, which stops
        /// the recursion from revisiting them, and LinkCount counts each newly added cell once.
        /// Cells are compared by colour only, and dead cells are Color.White.
        /// </summary>
        private void FindLinks2(int xPos, int yPos, Bubble CurBub)
        {
            //Recursive Function used to find contiguous blocks of color            
            if (xPos > 0)
            {
                if (Bubbles[xPos-1,yPos].color==CurBub.color && Bubbles[xPos-1,yPos].Blink==false)
                {
                    LinkCount++;
                    Bubbles[xPos-1,yPos].Blink=true;
                    FindLinks2(xPos - 1, yPos, Bubbles[xPos - 1, yPos]);
                }
            }
            if (xPos < 7)
            {
                if (Bubbles[xPos + 1, yPos].color == CurBub.color && Bubbles[xPos + 1, yPos].Blink == false)
                {
                    LinkCount++;
                    Bubbles[xPos + 1, yPos].Blink = true;
                    FindLinks2(xPos + 1, yPos, Bubbles[xPos + 1, yPos]);
                }
            }
            if (yPos > 0)
            {
                if (Bubbles[xPos, yPos-1].color == CurBub.color && Bubbles[xPos, yPos-1].Blink == false)
                {
                    LinkCount++;
                    Bubbles[xPos, yPos-1].Blink = true;
                    FindLinks2(xPos, yPos-1, Bubbles[xPos, yPos - 1]);
                }
            }
            if (yPos < 14)
            {
                if (Bubbles[xPos, yPos + 1].color == CurBub.color && Bubbles[xPos, yPos + 1].Blink == false)
                {
                    LinkCount++;
                    Bubbles[xPos, yPos + 1].Blink = true;
                    FindLinks2(xPos, yPos + 1, Bubbles[xPos, yPos + 1]);
                }
            }
        }
        /// <summary>
        /// Runs a break in stages with short pauses so each step is seen: first the group turns
        /// white, then white cells die, then columns drop and the mode-specific shifts run. Dead
        /// cells are flagged RightShift because ShiftDown uses that flag to find gaps.
        /// </summary>
        private void KillBubbles()
        {
            
                foreach (Bubble CurBub in Bubbles)
                {
                    Breaking = true;
                    if (CurBub.Alive == false)
                    {
                        CurBub.RightShift = true;
                    }
                    if (CurBub.Blink == true)
                    {
                        CurBub.color = Color.White;
                        CurBub.Blink = false;
                        CurBub.RightShift = true;
                        CurBub.Hover=false;
                    }
                }                
                DrawBubbles();
                Pause(100);
                foreach (Bubble CurBub in Bubbles)
                {
                    // Color's == operator compares more than the ARGB value, so this matches the
                    // Color.White set above and in BlankBubble.
                    if (CurBub.color == Color.White)
                    {
                        CurBub.Alive = false;
                    }
                } 
                DrawBubbles();
                Pause(150);
                ShiftDown();
                // After the drop, every dead cell is flagged again so ShiftRight can find the gaps
                // left in each row.
                ShiftPrep();
                Pause(150);
                DrawBubbles();         
                if (GameMode == 3 || GameMode == 4){ShiftRight();}            
                if (GameMode == 4 || GameMode == 2)
                {
                    if (GameMode == 4) { ShiftRight(); }
                    if (GameMode == 2) { ColumnScan(); }
                    int Count = 0;             
                    // Counts empty bottom cells from column 0 rightward, stopping at the first
                    // live one or after all 15. That count is the number of new columns NewColumn
                    // fills.
                    while (Bubbles[7, Count].Alive == false)
                    {
                        Count++;
                        if (Count == 15) { break; }
                    }
                    if (Count > 0)
                    {
                        NewColumn(Count);
                        if (GameMode == 4) { ShiftRight(); }
                        if (GameMode == 2) { ColumnScan(); }
                    }
                }                
                if (GameMode == 1) { ColumnScan(); }                              
                // Clears the selection so the next click selects instead of breaking.
                CurrentBubble.X = 30;
                DrawBubbles();
                Breaking = false;     
        }
        private void Pause(int Duration)
        {        
            // Processes pending window messages so the last drawing shows before the thread
            // sleeps.
            Application.DoEvents();
            System.Threading.Thread.Sleep(Duration);
        }
        /// <summary>
        /// Returns a dead white bubble at the current size. Its RightShift is false, so the shift
        /// loops stop when they reach it.
        /// </summary>
        private Bubble BlankBubble()
        {
            Bubble NewBubble = new Bubble();
            NewBubble.Alive = false;
            NewBubble.Blink = false;
            NewBubble.color = Color.White;
            NewBubble.Hover = false;           
            NewBubble.RightShift =false;
            NewBubble.Size = BubbleSize;
            return NewBubble;
        }
        private int CalcScore(int cnt){return cnt * (cnt - 1);}
        private void ChangeBubbleSize(int newSize)
        {
            BubbleSize = newSize;
            foreach (Bubble CurBub in Bubbles)
            {
                CurBub.Size = newSize;
            }
            // 15 columns and 8 rows plus a one-cell margin on every side, with the status bar
            // added below. Size 18 gives a 306 by 180 board area.
            this.ClientSize = new Size((BubbleSize) * 17, (BubbleSize) * 10 + barStatus.Height);
            DrawBubbles();
           
        }
        /// <summary>
        /// Only records the choice and updates the check marks; NewGame applies it.
        /// </summary>
        private void SwitchGameMode(int newGameMode)
        {
            GameModeTemp = newGameMode;
            mnuStandard.Checked = GameModeTemp == 1;
            mnuContinuous.Checked = GameModeTemp == 2;
            mnuShifter.Checked = GameModeTemp == 3;
            mnuMegaShifter.Checked = GameModeTemp == 4;
        }
        private void EndGame() 
        {
            int MaxScore = BubbleData.GetScore(GameMode,"MaxScore");
            int MaxBreak = BubbleData.GetScore(GameMode,"MaxBreak");
            int AvgScore = BubbleData.GetScore(GameMode, "AvgScore");
            int GamesPlayed = BubbleData.GetScore(GameMode, "GamesPlayed");
            // Undo is cleared so a finished game cannot be taken back.
            UndoScore = 0;
            UndoMBRK = 0;
            mnuUndo.Enabled = false;
            // Integer running average: an average of 100 over 3 games plus a score of 140 gives
            // (300+140)/4 = 110.
            AvgScore = ((AvgScore * GamesPlayed) + Score) / (GamesPlayed + 1);
            GamesPlayed++;
            if (Score > MaxScore) { MaxScore = Score; }
            if (MBRK > MaxBreak) { MaxBreak = MBRK; }
            BubbleData.SaveScore(GameMode, MaxScore, GamesPlayed,AvgScore,MaxBreak); 
            string Out = "Game Over!\n\nGames Played (This mode): " + GamesPlayed.ToString(@"#,###,##0") + "\nScore: " + Score.ToString(@"#,###,##0") + "\nMax Score: " + MaxScore.ToString(@"#,###,##0") +
                         "\nAverage Score: " + AvgScore.ToString(@"#,###,##0") + "\nLargest Break Ever: " + MaxBreak.ToString(@"#,###,##0") + "\nLargest Break This Game: " + MBRK.ToString(@"#,###,##0");
            MessageBox.Show(Out, "Game Over!");
        }
        private void ShiftPrep()
        {
            foreach (Bubble CurBub in Bubbles)
            {
                    if (CurBub.Alive == false)
                    {
                        CurBub.RightShift = true;
                    }
            }
        }
        /// <summary>
        /// Moves rows 0 to Start-1 of the column down one cell by reference and puts a fresh blank
        /// in row 0.
        /// </summary>
        private void ShiftColumnDown(int Col, int Start)
        {
            for (int pos = Start; pos > 0; pos--)
            {
                Bubbles[pos, Col] = Bubbles[pos - 1, Col];
            }
            Bubbles[0, Col] = BlankBubble();
        }
        /// <summary>
        /// Same as ShiftColumnDown but along a row: cells 0 to Start-1 move right one place and a
        /// fresh blank fills column 0.
        /// </summary>
        private void ShifterRight(int Row, int Start)
        {
            for (int pos = Start; pos > 0; pos--)
            {
                Bubbles[Row, pos] = Bubbles[Row, pos-1];
            }
            Bubbles[Row, 0] = BlankBubble();
            Bubbles[Row, 0].RightShift=false;
        }      
        /// <summary>
        /// For each column, works from the bottom row upward. When a flagged cell is found,
        /// everything above it drops one row and the same row is checked again. The blank that
        /// enters row 0 is not flagged, so each column stops once its gaps have risen to the top.
        /// </summary>
        private void ShiftDown()
        {           
            for (int c = 0; c < 15; c++)
            {
                for (int r = 7; r > 0; r--)//start at second its impossible for # in pos 0 to shift
                {
                    if (Bubbles[r, c].RightShift == true)
                    {
                        ShiftColumnDown(c, r);
                        r++;//stay on same bubble since things have shifted
                        if (r > 14) { break; }
                    }
                }
            }
            DrawBubbles();
        }
        /// <summary>
        /// Pushes live bubbles in each row to the right end. The row is checked again after each
        /// shift, and the unflagged blank entering column 0 stops the loop.
        /// </summary>
        private void ShiftRight()
        {
            for (int r = 0; r < 8; r++)
            {
                for (int c = 14; c > 0; c--)
                {
                    if (Bubbles[r, c].RightShift == true)
                    {

                        ShifterRight(r, c);
                        c++;
                    }
                }
            }
        }
        /// <summary>
        /// Runs left to right, and a column with a dead bottom cell is treated as empty. Every
        /// column to its left moves right one place, which fills the gap from the left.
        /// </summary>
        private void ColumnScan()
        {
            for (int x = 1; x < 15; x++)
            {                
                if (Bubbles[7, x].Alive == false)//7 is last row which is closest to board so its the one to be tested
                {                    
                    ColumnShiftRight(x);
                    // ColumnShiftRight leaves columns 0 and 1 holding the same objects, so column
                    // 0 must get fresh blanks.
                    ClearColumn(0);            
                }
            }
        }
        private void ColumnShiftRight(int Column) 
        {
            for (int c = Column; c > 0; c--)
            {
                for(int r=0;r<8;r++)
                {
                    Bubbles[r,c]=Bubbles[r,c-1];
                }
            }
        }
        private void ClearColumn(int Column)
        {
            for (int x = 0; x < 8; x++)
            {
                Bubbles[x,Column] = BlankBubble();
            }
        }
        /// <summary>
        /// Fills the leftmost Count columns from the bottom with a random height from 1 to 8. A
        /// height of 3 fills rows 7, 6 and 5. KillBubbles then runs again with nothing selected,
        /// only to drop and shift the new bubbles into place.
        /// </summary>
        private void NewColumn(int Count) 
        {
            int Hgt;
            for (int x=0;x<Count;x++)
            {                
                Hgt=rnd.Next (1,Bubbles.GetUpperBound(0)+2);
                for (int y = 7; y >= (Bubbles.GetUpperBound(0)+1)-Hgt; y--)
                {
                        Bubbles[y, x].Alive = true;
                        Bubbles[y, x].Blink = false;
                        Bubbles[y, x].RightShift = false;
                        Bubbles[y, x].color = RandomColor();
                        Bubbles[y, x].Size = BubbleSize;
                }
            }
            KillBubbles();            
        }
        private void mnuNew_Click(object sender, EventArgs e)
        {
            // Score and MBRK are reset here because NewGame leaves them alone.
            Score = 0;
            MBRK = 0;
            NewGame();
            statScore.Text = "Score: 0";
            statLink.Text = "Selected: 0" ;
            CurrentBubble.X = 30;
            DrawBubbles();
        }
        private void mnuStandard_Click(object sender, EventArgs e)
        {
            SwitchGameMode(1);
        }
        private void mnuContinuous_Click(object sender, EventArgs e)
        {
            SwitchGameMode(2);
        }
        private void mnuShifter_Click(object sender, EventArgs e)
        {
            SwitchGameMode(3);
        }
        private void mnuMegaShifter_Click(object sender, EventArgs e)
        {
            SwitchGameMode(4);
        }
        private void mnuSmall_Click(object sender, EventArgs e)
        {
            ChangeBubbleSize(18);
        }
        private void mnuMedium_Click(object sender, EventArgs e)
        {
            ChangeBubbleSize(23);
        }
        private void mnuLarge_Click(object sender, EventArgs e)
        {
            ChangeBubbleSize(25);
        }
        private void mnuGiant_Click(object sender, EventArgs e)
        {
            ChangeBubbleSize(30);
        }
        private void mnuChange_Click(object sender, EventArgs e)
        {
            // f.Bubbles holds the five chosen colours, one for each slot of ColorsArray.
            frmColors f = new frmColors();            
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                // The board and the board that Undo brings back are recoloured, each bubble once, so
                // a colour given to a later slot is not recoloured again by that slot's pass.
                HashSet<Bubble> Recoloured = new HashSet<Bubble>();
                for (int x = 0; x < 5; x++)
                {
                    foreach (Bubble B in Bubbles.Cast<Bubble>().Concat(UndoBubbles.Cast<Bubble>()))
                    {
                        // Compares with ToArgb because colours loaded from settings and colours
                        // from the dialog may not be equal under Color's == even when the ARGB
                        // value is the same.
                        if (!Recoloured.Contains(B) && B.color.ToArgb() == ColorsArray[x].ToArgb()) { B.color = f.Bubbles[x].color; Recoloured.Add(B); }
                    }
                    ColorsArray[x] = f.Bubbles[x].color;
                    BubbleData.SaveSetting("Color" + x.ToString(), ColorsArray[x].ToArgb());
                }
                DrawBubbles();
            }
        }
        /// <summary>
        /// Each tick redraws only the hovered bubble into the buffer and copies the buffer to the
        /// window; with no hover, nothing is drawn.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
            //this should flash the currently selected bubble like the original game.
            if (GA == null) { return; }
            if (Bubbles[ArrowBubble.X, ArrowBubble.Y].Hover == false) { return; }
            Point BubbleLocation = new Point();
            BubbleLocation.Y = (BubbleSize * (ArrowBubble.X + 1));
            BubbleLocation.X = (BubbleSize * (ArrowBubble.Y + 1));
            Bubbles[ArrowBubble.X, ArrowBubble.Y].Draw(BubbleLocation, oGA);
            GA.DrawImage(BM, 0, 0);         
        }
        /// <summary>
        /// Copies values field by field into Dest's own objects, so Src and Dest never share a
        /// Bubble. Size and the bubble's Score are not copied.
        /// </summary>
        private void CopyBubbles(Bubble[,] Src,Bubble[,]Dest)
        {
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 15; y++)
                {
                    Dest[x, y].Alive = Src[x, y].Alive;
                    Dest[x, y].Blink = Src[x, y].Blink;
                    Dest[x, y].Border = Src[x, y].Border;
                    Dest[x, y].color = Src[x, y].color;
                    Dest[x, y].Hover = Src[x, y].Hover;
                    Dest[x, y].RightShift = Src[x, y].RightShift;
                }
            }
        }
        /// <summary>
        /// One level only: Undo is disabled after use until the next break saves a new snapshot.
        /// </summary>
        private void mnuUndo_Click(object sender, EventArgs e)
        {
            CopyBubbles(UndoBubbles, Bubbles);
            Score = UndoScore;
            ArrowBubble = UndoArrowBubble;
            // Restores the selection with its copied Hover flag, and finds its group and count
            // again, so clicking the same bubble breaks that group again for the same score.
            CurrentBubble = ArrowBubble;
            FindLinks();
            MBRK = UndoMBRK;
            mnuUndo.Enabled = false;
            statScore.Text = "Score: " + Score.ToString(@"#,###,##0");
            DrawBubbles();
        }
    }
}
