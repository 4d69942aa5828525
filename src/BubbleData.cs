using System;
using System.IO;
using System.Data;

namespace BubbleBreaker 
{
	// Manages XML storage of Settings and Scores
	internal static class BubbleData 
	{
		// Initialize XML Storage

		internal static void Initialize() 
		{
			// if no data file found, create one ! 
			if (!File.Exists("bd.xml"))
			{
				try
				{
					// NewDataFile adds the tables to ds before writing, so a failed write still
					// leaves defaults in memory.
					NewDataFile(); 
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show
						("Error saving settings. Please save the program to a location you can write to.");
				}
			}
			// Otherwise fill the dataset
			else
			{
				try
				{
					// The schema is read first so the Value and score columns load as Int32 rather
					// than as strings.
					ds.ReadXmlSchema("bd.xsd");
					ds.ReadXml("bd.xml");
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show
						("Error saving settings. Please save the program to a location you can write to.");
				}
			}
		}

		/// <summary>
		/// Builds the Settings and Scores tables with defaults, adds them to ds and writes both
		/// bd.xsd and bd.xml; ds must not already hold these tables.
		/// </summary>
		private static void NewDataFile() 
		{
			// Create settings table
			DataTable st = new DataTable();

			st.TableName = "Settings";

			st.Columns.Add("Setting", Type.GetType("System.String"));
			st.Columns.Add("Value", Type.GetType("System.Int32"));

			DataTable dt = new DataTable();

			dt.TableName = "Scores";
			dt.Columns.Add("GameType", Type.GetType("System.Int32"));
			dt.Columns.Add("MaxScore", Type.GetType("System.Int32"));
			dt.Columns.Add("AvgScore", Type.GetType("System.Int32"));
			dt.Columns.Add("MaxBreak", Type.GetType("System.Int32"));
			dt.Columns.Add("GamesPlayed", Type.GetType("System.Int32"));

			// Fill the settings table with default values
			DataRow dr1 = st.NewRow();
			dr1["Setting"] = "Left";
			dr1["Value"] = 0;
			st.Rows.Add(dr1);
			
			dr1 = st.NewRow();
			dr1["Setting"] = "Top";
			dr1["Value"] = 0;
			st.Rows.Add(dr1);
			
			dr1 = st.NewRow();
			dr1["Setting"] = "BubbleSize";
			dr1["Value"] = 18;
			st.Rows.Add(dr1);

			dr1 = st.NewRow();
			dr1["Setting"] = "GameType";
			dr1["Value"] = 1;
			st.Rows.Add(dr1);

			dr1 = st.NewRow();
			dr1["Setting"] = "Color0";
			// Colours are stored as signed ARGB ints, so opaque colours come out negative, for
			// example Color.Blue is -16776961.
			dr1["Value"] = System.Drawing.Color.Blue.ToArgb();
			st.Rows.Add(dr1);			

			dr1 = st.NewRow();
			dr1["Setting"] = "Color1";
			dr1["Value"] = System.Drawing.Color.FromArgb(235, 235, 0).ToArgb();
			st.Rows.Add(dr1);			
		
			dr1 = st.NewRow();
			dr1["Setting"] = "Color2";
			dr1["Value"] = System.Drawing.Color.Red.ToArgb();
			st.Rows.Add(dr1);			
		
			dr1 = st.NewRow();
			dr1["Setting"] = "Color3";
			dr1["Value"] = System.Drawing.Color.FromArgb(200, 0, 200).ToArgb();
			st.Rows.Add(dr1);			
		
			dr1 = st.NewRow();
			dr1["Setting"] = "Color4";
			dr1["Value"] = System.Drawing.Color.FromArgb(0, 255, 0).ToArgb();
			st.Rows.Add(dr1);			
			ds.Tables.Add(st);

			// Fill the scores table with default values
            DataRow dr = dt.NewRow();
			// One score row per game type 1 to 4; GetScore and SaveScore index the first match, so
			// a missing type throws.
			dr["GameType"] = 1;
			dr["MaxScore"] = 0;
			dr["MaxBreak"] = 0;
			dr["AvgScore"] = 0;
			dr["GamesPlayed"] = 0;
			dt.Rows.Add(dr);
			
			dr = dt.NewRow();
			dr["GameType"] = 2;
			dr["MaxScore"] = 0;
			dr["MaxBreak"] = 0;
			dr["AvgScore"] = 0;
			dr["GamesPlayed"] = 0;
			dt.Rows.Add(dr);

			dr = dt.NewRow();
			dr["GameType"] = 3;
			dr["MaxScore"] = 0;
			dr["MaxBreak"] = 0;
			dr["AvgScore"] = 0;
			dr["GamesPlayed"] = 0;
			dt.Rows.Add(dr);

			dr = dt.NewRow();
			dr["GameType"] = 4;
			dr["MaxScore"] = 0;
			dr["MaxBreak"] = 0;
			dr["AvgScore"] = 0;
			dr["GamesPlayed"] = 0;
			dt.Rows.Add(dr);

			ds.Tables.Add(dt);

			// Write the schema and the data to the defined files
			st.Dispose();
			dt.Dispose();

			// The schema is written before the data so a later ReadXmlSchema sees the same column
			// types.
			ds.AcceptChanges();
			ds.WriteXmlSchema("bd.xsd");
			ds.WriteXml("bd.xml");
		}

		// Retrieve a Setting value from the datatable
		internal static int GetSetting(string theSetting) 
		{
			try
			{
				// The name is pasted into a filter expression, so a name containing a quote breaks
				// the expression.
				DataRow r = ds.Tables["Settings"].Select
						("Setting='" + theSetting + "'")[0];
				return Int32.Parse(r["Value"].ToString());
			}
			catch
			{
				// An unknown setting, or any other failure, returns -1; callers must treat -1 as
				// "not found".
				return -1;
			}
		}

		// Save a Setting value in the datatable
		internal static void SaveSetting(string theSetting, int theValue) 
		{
			// Unlike GetSetting, an unknown setting throws here, since the first row of an empty
			// result is taken.
			DataRow r = ds.Tables["Settings"].Select
					("Setting='" + theSetting + "'")[0];
			r.BeginEdit();
			r["Value"] = theValue;
			r.EndEdit();
			r.AcceptChanges();
			// Changes stay in memory until SaveData writes the file.
			ds.AcceptChanges();
		}

		// Retrieve a Score value from the datatable
		internal static int GetScore(int GameType, string ScoreType) 
		{
			DataRow r = ds.Tables["Scores"].Select("GameType='" + GameType + "'")[0];
			// ScoreType must be a column name of the Scores table, or the lookup throws.
			return Int32.Parse(r[ScoreType].ToString());
		}

		// Save Highscore values to the datatable
		internal static void SaveScore(int GameType, int MaxScore, int GamesPlayed, int AvgScore, int MaxBreak) 
		{
			DataRow r = ds.Tables["Scores"].Select("GameType='" + GameType + "'")[0];
			r.BeginEdit();
			r["MaxScore"] = MaxScore;
			r["MaxBreak"] = MaxBreak;
			r["GamesPlayed"] = GamesPlayed;
			r["AvgScore"] = AvgScore;
			r.EndEdit();
			r.AcceptChanges();
			ds.AcceptChanges();		
		}

		// Write the data file to disk
		internal static void SaveData() 
		{
			// Only the data is written; the schema file is left as it was.
			ds.WriteXml("bd.xml");
		}

		// Add the colors to the datafile if the datafile is from an older version
		// Only added once, so colors can be changed and saved.
		internal static void AddColors() {
			// Calling this when Color rows already exist adds duplicate rows, and the lookups
			// return the first one.
			DataTable dt = ds.Tables["Settings"];

            DataRow dr = dt.NewRow();
			dr["Setting"] = "Color0";
			dr["Value"] = System.Drawing.Color.Blue.ToArgb();
			dt.Rows.Add(dr);			

			dr = dt.NewRow();
			dr["Setting"] = "Color1";
			dr["Value"] = System.Drawing.Color.FromArgb(235, 235, 0).ToArgb();
			dt.Rows.Add(dr);			
		
			dr = dt.NewRow();
			dr["Setting"] = "Color2";
			dr["Value"] = System.Drawing.Color.Red.ToArgb();
			dt.Rows.Add(dr);			
		
			dr = dt.NewRow();
			dr["Setting"] = "Color3";
			dr["Value"] = System.Drawing.Color.FromArgb(200, 0, 200).ToArgb();
			dt.Rows.Add(dr);			
		
			dr = dt.NewRow();
			dr["Setting"] = "Color4";
			dr["Value"] = System.Drawing.Color.FromArgb(0, 255, 0).ToArgb();
			dt.Rows.Add(dr);			

			dt.Dispose();

			ds.AcceptChanges();
			ds.WriteXmlSchema("bd.xsd");
			ds.WriteXml("bd.xml");
		}


		// The static DataSet containing all the tables
		private static DataSet ds = new DataSet();
	}
}
