/*
 * Shows and edits a yearly on/off lighting schedule as a tree of months, days and switching
 * points, with one icon column per output line. The tree and the LightingControl model are kept in
 * step by hand: each point node carries its LightingItem in Tag, and each day node carries its
 * LightingDay, so every edit changes both sides in the same order. The schedule can be filled from
 * sunrise, sunset and twilight times computed with saved geographic settings. It can also be
 * loaded and saved either as a raw byte table prefixed with the register size or as a
 * semicolon-separated CSV. Assigning Lighting snapshots the model's bytes, so Restore can later
 * roll back all edits.
 */
namespace DevicesConfig.GSM_ASUNO
{
    using Aga.Controls.Tree;
    using Aga.Controls.Tree.NodeControls;
    using DevicesConfig.Properties;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// User control that owns the schedule model and its tree view. Tree levels as used here are 1
    /// for a month, 2 for a day and 3 for a switching point.
    /// </summary>
    internal class LightingControlView : UserControl
    {
        /// <summary>
        /// Backing model. LightingInit(true) creates it with arguments 1 and 4 when it is null, so
        /// the tree always has a model to read day tags from.
        /// </summary>
        private LightingControl _Lighting;
        /// <summary>
        /// Byte snapshot of the model taken when Lighting is assigned. RestoreLighting reloads it
        /// to discard later edits.
        /// </summary>
        private byte[] backup_lighting;
        private IContainer components;
        private ToolStrip toolStrip2;
        private ToolStripButton mAddPoint;
        private ToolStripButton mPointRemove;
        private ToolStripButton bClearAll;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton mCollapse;
        private ToolStripButton mExpand;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton mLoadLights;
        private ToolStripButton mSaveLights;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem mFillRiseSetTwilight;
        private ToolStripMenuItem mFillRaiseSet;
        private ToolStripMenuItem mFillTwilight;
        private ToolStripButton mGeoSetting;
        private NodeTextBox nodeText;
        private NodeIcon nodeIcon1;
        private NodeIcon nodeIcon2;
        private NodeIcon nodeIcon3;
        private NodeIcon nodeIcon4;
        private NodeIcon nodeIcon5;
        private NodeIcon nodeIcon6;
        private NodeIcon nodeIcon7;
        private NodeIcon nodeIcon8;
        private NodeIcon nodeIcon9;
        private NodeIcon nodeIcon10;
        private ToolStripButton mRestore;
        private ToolStripButton bEdit;
        private ToolStripButton bPatterns;
        /// <summary>
        /// Public, so code outside this control can reach the tree directly.
        /// </summary>
        public TreeViewAdv treeLights;
        private ToolStripButton bLoadFile;
        private ToolStripButton bSaveFile;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Raised through OnMessage to report status text, for example after a successful
        /// byte-table save.
        /// </summary>
        public event EventHandler<Dravonex.EventMsgArgs> Message;

		// Свойства
		public LightingControl Lighting
		{
			get { return this._Lighting; }
			// A null value is stored but leaves the snapshot and the tree untouched. Any other
			// value is snapshotted first, so Restore returns to this state, and is then drawn with
			// FillTree.
			set
			{
				this._Lighting = value;
				if (value == null)
				{
					return;
				}
				this.backup_lighting = this._Lighting.GetBytes();
				this.FillTree();
			}
		}
        /// <summary>
        /// Latitude, longitude, zone and twilight angle used by every sun-based fill. The Load
        /// handler replaces it with the copy saved in DCGeo.dcf when that file exists.
        /// </summary>
        GeoSettings _geoSettings = new GeoSettings();

        /// <summary>
        /// InitializeComponent has to run first, because LightingInit assigns treeLights.Model and
        /// needs the tree to exist.
        /// </summary>
        public LightingControlView()
        {
            this.InitializeComponent();
            this.LightingInit(true);
        }

        /// <summary>
        /// Rebuilds the tree model with 12 month nodes, each holding one node per day, and tags
        /// every day node with the model's LightingDay. When initClass is true the model is cleared
        /// first, so the result is an empty schedule. With false, the current model's days are only
        /// re-tagged, and FillTree adds their points afterwards.
        /// </summary>
        public void LightingInit(bool initClass)
        {
            TreeModel model = new TreeModel();
            // A missing model is created here. An existing one is reset through Init, so any
            // reference held elsewhere stays the same object.
            if (initClass)
            {
                if (this._Lighting == null)
                {
                    this._Lighting = new LightingControl(1, 4);
                }
                else
                {
                    this._Lighting.Init();
                }
            }
            // Days come from 1980, which is a leap year, so February gets 29 nodes and the tree
            // always has 366 day nodes. FillTree and the fill handlers index these nodes as
            // Nodes[month-1].Nodes[day-1].
            for (int i = 1; i < 13; i++)
            {
                // Month names come from the current culture's "MMMM" format.
                DateTime time = new DateTime(1980, i, 1);
                Aga.Controls.Tree.Node monthNode = new Aga.Controls.Tree.Node(time.ToString("MMMM"));
                model.Nodes.Add(monthNode);
                for (int j = 1; j <= DateTime.DaysInMonth(1980, i); j++)
                {
                    Aga.Controls.Tree.Node dayNode = new Aga.Controls.Tree.Node(j.ToString());
                    // The indexer is called as [day, month], with the day first.
                    dayNode.Tag = this.Lighting[j, i];
                    monthNode.Nodes.Add(dayNode);
                }
            }
            // Assigning Model makes the tree view redraw from the new structure.
            this.treeLights.Model = model;
        }

        /// <summary>
        /// Reloads the snapshot into the existing model object and then rebuilds the tree from it.
        /// </summary>
        private void RestoreLighting()
        {
            this._Lighting.LoadBytes(this.backup_lighting);
            this.FillTree();
        }

        /// <summary>
        /// Redraws the whole model. It first builds an empty day skeleton, then adds one LightNode
        /// per item under the day node found from PointMonth and PointDay.
        /// </summary>
        public void FillTree()
        {
            this.LightingInit(false);
            Aga.Controls.Tree.TreeModel model = (Aga.Controls.Tree.TreeModel)this.treeLights.Model;
            foreach (LightingDay day in this._Lighting)
            {
                // Relies on the 1980 skeleton: PointMonth 2 with PointDay 29 resolves to
                // model.Nodes[1].Nodes[28].
                Aga.Controls.Tree.Node node = model.Nodes[day.PointMonth - 1].Nodes[day.PointDay - 1];
                node.Tag = day;
                foreach (LightingItem item in day.Items)
                {
                    DateTime time = item.Time;
                    // Items with the same time of day are merged into one node. The later item
                    // overwrites the node's register and tag, so two 18:00 items end up as a
                    // single 18:00 node pointing at the second item.
                    LightNode existing = (LightNode)node.Nodes.FirstOrDefault<Aga.Controls.Tree.Node>(delegate(Aga.Controls.Tree.Node nd)
                    {
                        return ((LightNode)nd).Time.TimeOfDay == time.TimeOfDay;
                    });
                    if (existing != null)
                    {
                        existing.Register = item.Register;
                        existing.Tag = item;
                        continue;
                    }
                    // The node shares the item's BitArray, so toggling a bit in the tree changes
                    // the item's bits as well.
                    node.Nodes.Add(new LightNode(item.Time, item.Register) { Tag = item });
                }
            }
            this.treeLights.Model = model;
        }

        /// <summary>
        /// Inserts a point while keeping the day's children sorted by time of day. The item goes
        /// into LightingDay.Items at the same index, so the node order and the Items order stay
        /// aligned.
        /// </summary>
        private void AddPoint(Aga.Controls.Tree.Node nodeDay, LightingItem item)
        {
            LightNode node = new LightNode(item.Time, item.Register) { Tag = item };
            // Looks for the first sibling strictly later than the new time. With children at 06:00
            // and 18:00, a new 12:00 point finds 18:00 at index 1 and is inserted there. A point
            // equal to an existing time lands after it.
            LightNode following = (LightNode)nodeDay.Nodes.FirstOrDefault<Aga.Controls.Tree.Node>(delegate(Aga.Controls.Tree.Node n)
            {
                return ((LightNode)n).Time.TimeOfDay > node.Time.TimeOfDay;
            });
            // This overload expects the day node's Tag to be a LightingDay. A null tag would fail
            // at the Items call below.
            LightingDay tag = (LightingDay)nodeDay.Tag;
            if (following == null)
            {
                nodeDay.Nodes.Add(node);
                tag.Items.Add(item);
            }
            else
            {
                // The index is read before the node is inserted, so the same position is used for
                // the tree and for the model list.
                nodeDay.Nodes.Insert(following.Index, node);
                tag.Items.Insert(following.Index, item);
            }
            base.Refresh();
        }

        /// <summary>
        /// Same sorted insertion as the item overload, but it builds the LightingItem itself from
        /// the node's time and register. A null day tag is tolerated: in that case only the tree
        /// changes.
        /// </summary>
        private void AddPoint(Aga.Controls.Tree.Node nodeDay, DateTime time, BitArray register)
        {
            LightNode node = new LightNode(time, register);
            LightNode following = (LightNode)nodeDay.Nodes.FirstOrDefault<Aga.Controls.Tree.Node>(delegate(Aga.Controls.Tree.Node n)
            {
                return ((LightNode)n).Time.TimeOfDay > node.Time.TimeOfDay;
            });
            LightingDay tag = (LightingDay)nodeDay.Tag;
            // The item receives the node's BitArray reference. When register is null, that is the
            // new zeroed array made by the LightNode constructor.
            LightingItem item = new LightingItem { Register = node.Register, Time = node.Time };
            node.Tag = item;
            if (following == null)
            {
                nodeDay.Nodes.Add(node);
                base.Refresh();
                if (tag != null)
                {
                    tag.Items.Add(item);
                }
            }
            else
            {
                nodeDay.Nodes.Insert(following.Index, node);
                base.Refresh();
                if (tag != null)
                {
                    tag.Items.Insert(following.Index, item);
                }
            }
        }

        /// <summary>
        /// Clears the schedule and gives every day four points: twilight begin, sunrise, sunset and
        /// twilight end. The result is the same as FillRiseSetTwilight(0).
        /// </summary>
        private void mFillRiseSetTwilight_Click(object sender, EventArgs e)
        {
            this.LightingInit(true);
            TreeModel model = (TreeModel)this.treeLights.Model;
            SunRiseSet set = new SunRiseSet(this._geoSettings.Latitude, this._geoSettings.Longitude, (byte)this._geoSettings.Zone, this._geoSettings.TwilightCorner);
            for (int i = 1; i < 13; i++)
            {
                for (int j = 1; j <= DateTime.DaysInMonth(1980, i); j++)
                {
                    Aga.Controls.Tree.Node node = model.Nodes[i - 1].Nodes[j - 1];
                    LightingDay tag = (LightingDay)node.Tag;
                    // The date uses the current year, while the tree is laid out on 1980. In a
                    // non-leap year, February 29 throws in the DateTime constructor; the exception
                    // is swallowed, Calc is skipped, and the four properties are read without a
                    // fresh calculation for that day.
                    try
                    {
                        DateTime dat = new DateTime(DateTime.Today.Year, i, j);
                        set.Calc(dat);
                    }
                    catch
                    {
                    }
                    LightingItem item = new LightingItem
                    {
                        Time = set.TwilightBegin
                    };
                    // The order of adding does not matter, because AddPoint sorts each point into
                    // place by time of day.
                    this.AddPoint(node, item);
                    item = new LightingItem
                    {
                        Time = set.SunRise
                    };
                    this.AddPoint(node, item);
                    item = new LightingItem
                    {
                        Time = set.SunSet
                    };
                    this.AddPoint(node, item);
                    item = new LightingItem
                    {
                        Time = set.TwilightEnd
                    };
                    this.AddPoint(node, item);
                }
            }
            this.treeLights.Model = model;
        }

        /// <summary>
        /// Builds a calculator from the current geo settings. The zone is narrowed to a byte.
        /// </summary>
        public SunRiseSet RiseSet()
        {
            return new SunRiseSet(this._geoSettings.Latitude, this._geoSettings.Longitude, (byte)this._geoSettings.Zone, this._geoSettings.TwilightCorner);
        }

        /// <summary>
        /// Clears the schedule and fills every day by mode. Mode 0 adds all four points, 1 adds
        /// only sunrise and sunset, and 2 adds only the twilight begin and end. Any other value
        /// leaves the schedule empty after the clear.
        /// </summary>
        public void FillRiseSetTwilight(int mode)
        {
            this.LightingInit(true);
            TreeModel model = (TreeModel)this.treeLights.Model;
            SunRiseSet set = this.RiseSet();
            for (int i = 1; i < 13; i++)
            {
                for (int j = 1; j <= DateTime.DaysInMonth(1980, i); j++)
                {
                    Aga.Controls.Tree.Node node = model.Nodes[i - 1].Nodes[j - 1];
                    LightingDay tag = (LightingDay)node.Tag;
                    try
                    {
                        DateTime dat = new DateTime(DateTime.Today.Year, i, j);
                        set.Calc(dat);
                    }
                    catch
                    {
                    }
                    // Twilight begin and twilight end are checked separately, but both use the
                    // same mode test.
                    if ((mode == 0) || (mode == 2))
                    {
                        LightingItem twilightBegin = new LightingItem
                        {
                            Time = set.TwilightBegin
                        };
                        this.AddPoint(node, twilightBegin);
                    }
                    if ((mode == 0) || (mode == 1))
                    {
                        LightingItem sunPoint = new LightingItem
                        {
                            Time = set.SunRise
                        };
                        this.AddPoint(node, sunPoint);
                        sunPoint = new LightingItem
                        {
                            Time = set.SunSet
                        };
                        this.AddPoint(node, sunPoint);
                    }
                    if ((mode == 0) || (mode == 2))
                    {
                        LightingItem twilightEnd = new LightingItem
                        {
                            Time = set.TwilightEnd
                        };
                        this.AddPoint(node, twilightEnd);
                    }
                }
            }
            this.treeLights.Model = model;
        }

        /// <summary>
        /// Lets the settings dialog edit the _geoSettings instance it is given. On OK, that
        /// instance is written with BinaryFormatter to DCGeo.dcf in the application folder, which
        /// the Load handler reads back.
        /// </summary>
        private void mGeoSetting_Click(object sender, EventArgs e)
        {
            FLightingSettings settings = new FLightingSettings(this._geoSettings);
            if (settings.ShowDialog() == DialogResult.OK)
            {
                // FileMode.Create overwrites any earlier settings file.
                using (Stream stream = File.Open(Path.Combine(Application.StartupPath, "DCGeo.dcf"), FileMode.Create))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, this._geoSettings);
                }
            }
        }

        /// <summary>
        /// Runs once when the control loads. Without a saved file, the default GeoSettings created
        /// with the field stays in use.
        /// </summary>
        private void LightingControlView_Load(object sender, EventArgs e)
        {
            if (File.Exists(Path.Combine(Application.StartupPath, "DCGeo.dcf")))
            {
                using (Stream stream = File.OpenRead(Path.Combine(Application.StartupPath, "DCGeo.dcf")))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    this._geoSettings = (GeoSettings)formatter.Deserialize(stream);
                }
            }
        }

        /// <summary>
        /// Shows one icon column for each enabled output line and hides the rest, then sets the
        /// register size in bytes. The shown columns are taken in order from column 1, whatever
        /// positions the enabled lines have among the ten.
        /// </summary>
        public void RecalcRegister()
        {
            byte index = 1;
            for (int j = 0; j < 10; j++)
            {
                if (this._Lighting.BaseOutLines[j])
                {
                    // index starts at 1 because column 0 holds the time text. After k enabled
                    // lines, index equals k + 1.
                    this.treeLights.Columns[index++].IsVisible = true;
                }
            }
            // Up to 7 enabled lines (index ≤ 8) gives a size of 1. With 8 enabled lines, index is
            // 9 and the size becomes 2.
            this._Lighting.RegisterSize = (byte)((index < 9) ? 1 : 2);
            // Hides every column from the first unused one up to column 10.
            for (int i = index; i < 11; i++)
            {
                this.treeLights.Columns[i].IsVisible = false;
            }
        }

        /// <summary>
        /// A left click on an icon cell of a point row toggles that row's register bit. Icon column
        /// c is bound to property L(c-1), so the bit flipped is the one that column displays.
        /// </summary>
        private void treeLights_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeViewAdv.NodeControlInfo? nullable = this.treeLights.GetControlInfoAt(e.Location);
                if (nullable.HasValue)
                {
                    // Column 0 is the time text and is ignored. Month and day rows are ignored
                    // too, because only level 3 rows are points.
                    if ((nullable.Value.Control.Column > 0) && (this.treeLights.GetNodeAt(e.Location).Level == 3))
                    {
                        LightNode tag = this.treeLights.GetNodeAt(e.Location).Tag as LightNode;
                        if (tag == null)
                        {
                            return;
                        }
                        // The node's Tag in the view is the model node, which here is the
                        // LightNode.
                        tag.Register[nullable.Value.Control.Column - 1] = !tag.Register[nullable.Value.Control.Column - 1];
                        // Assigns the changed BitArray to the LightingItem, so saving reads the
                        // toggled bits.
                        tag.SyncRegister();
                        this.treeLights.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Discards all edits made since Lighting was last assigned.
        /// </summary>
        private void mRestore_Click(object sender, EventArgs e)
        {
            this.RestoreLighting();
        }

        /// <summary>
        /// Empties the model and the tree. The snapshot is kept, so Restore can still bring the
        /// schedule back.
        /// </summary>
        private void bClearAll_Click(object sender, EventArgs e)
        {
            this.LightingInit(true);
        }

        /// <summary>
        /// Removes only the focused point, even when several rows are selected. The item leaves the
        /// day's Items list first, then the node leaves the tree.
        /// </summary>
        private void mPointRemove_Click(object sender, EventArgs e)
        {
            if ((this.treeLights.CurrentNode != null) && (this.treeLights.CurrentNode.Level >= 3))
            {
                // At level 3 the view node's Tag is the LightNode, and its parent's Tag is the
                // LightingDay.
                LightNode tag = (LightNode)this.treeLights.CurrentNode.Tag;
                ((LightingDay)tag.Parent.Tag).Items.Remove((LightingItem)tag.Tag);
                tag.Parent.Nodes.Remove(tag);
                base.Refresh();
            }
        }

        /// <summary>
        /// Adds a point under the focused day, or under the day of the focused point, at a time the
        /// user picks.
        /// </summary>
        private void mAddPoint_Click(object sender, EventArgs e)
        {
			// Clicks on a month row or on nothing do nothing.
			if ((this.treeLights.CurrentNode == null) || (this.treeLights.CurrentNode.Level < 2))
			{
				return;
			}
			Aga.Controls.Tree.Node tag;
			// On a day row, Tag is the day's model node. On a point row, the parent view node's
			// Tag is the day node.
			if (this.treeLights.CurrentNode.Level == 2)
			{
				tag = (Aga.Controls.Tree.Node)this.treeLights.CurrentNode.Tag;
			}
			else
			{
				tag = (Aga.Controls.Tree.Node)this.treeLights.CurrentNode.Parent.Tag;
			}
			// A day that already holds MaxSwitch points cannot take another one.
			if (tag.Nodes.Count >= this.Lighting.MaxSwitch)
			{
				return;
			}
			// TimeEdit returns DateTime.MinValue when nothing was chosen, and no point is added in
			// that case.
			DateTime time = Extantion.TimeEdit(DateTime.Now);
			if (time != DateTime.MinValue)
			{
				this.AddPoint(tag, new LightingItem
				{
					Time = time
				});
				base.Refresh();
			}
        }

        /// <summary>
        /// Changes the time of the focused point. Assigning Time moves the node to its new sorted
        /// place and updates and re-sorts the day's items.
        /// </summary>
        private void bEdit_Click(object sender, EventArgs e)
        {
            if ((this.treeLights.CurrentNode != null) && (this.treeLights.CurrentNode.Level >= 3))
            {
                LightNode tag = (LightNode)this.treeLights.CurrentNode.Tag;
                // The first point of a day (index 0) is never edited by this handler.
                if (tag.Index != 0)
                {
                    DateTime time = Extantion.TimeEdit(tag.Time);
                    if (time != DateTime.MinValue)
                    {
                        tag.Time = time;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the byte-table format that mLoadLights_Click reads: one RegisterSize byte
        /// followed by the model's GetBytes buffer.
        /// </summary>
        private void mSaveLights_Click(object sender, EventArgs e)
        {
            // The bytes are taken before the dialog opens, so they match the schedule at the
            // moment of the click.
            byte[] buffer = this.Lighting.GetBytes();
            SaveFileDialog dialog = new SaveFileDialog
            {
                DefaultExt = "lct",
                Filter = "Расписание освещения|*.lct|Все файлы|*.*",
                Title = "Сохранение расписания освещения"
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                using (BinaryWriter writer = new BinaryWriter(File.Open(dialog.FileName, FileMode.Create)))
                {
                    // RegisterSize is written as a single byte ahead of the table.
                    writer.Write(this.Lighting.RegisterSize);
                    writer.Write(buffer);
                }
                this.OnMessage("Расписание освещения сохранено");
            }
        }

        /// <summary>
        /// Sends a status message with code 0 to subscribers. Nothing happens when there are none.
        /// </summary>
        protected virtual void OnMessage(string str)
        {
            // Copying the delegate to a local first means an unsubscribe between the check and the
            // call cannot leave it null.
            EventHandler<Dravonex.EventMsgArgs>  handler = this.Message;
            if (handler != null)
            {
                handler(this, new Dravonex.EventMsgArgs(str, 0));
            }
        }

        /// <summary>
        /// Reads the format written by mSaveLights_Click. The register size is set before the table
        /// is loaded, then the tree is rebuilt from the model.
        /// </summary>
        private void mLoadLights_Click(object sender, EventArgs e)
        {
            byte[] buffer;
            OpenFileDialog dialog = new OpenFileDialog
            {
                DefaultExt = "lct",
                Filter = "Расписание освещения|*.lct|Все файлы|*.*",
                Title = "Загрузка расписания освещения"
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(dialog.FileName)))
                {
                    // The first byte of the file sets RegisterSize before the rest of the file is
                    // read.
                    this.Lighting.RegisterSize = reader.ReadByte();
                    // The count asked for is the full stream length, which is one more than what
                    // remains. ReadBytes simply returns the remaining bytes.
                    buffer = reader.ReadBytes((int)reader.BaseStream.Length);
                }
                this._Lighting.LoadBytes(buffer);
                this.FillTree();
            }
        }

        /// <summary>
        /// Clears the schedule and adds only sunrise and sunset to each day, the same as
        /// FillRiseSetTwilight(1), with the same skipped-Calc rule for invalid dates.
        /// </summary>
        private void mFillRaiseSet_Click(object sender, EventArgs e)
        {
            this.LightingInit(true);
            TreeModel model = (TreeModel)this.treeLights.Model;
            SunRiseSet set = new SunRiseSet(this._geoSettings.Latitude, this._geoSettings.Longitude, (byte)this._geoSettings.Zone, this._geoSettings.TwilightCorner);
            for (int i = 1; i < 13; i++)
            {
                for (int j = 1; j <= DateTime.DaysInMonth(1980, i); j++)
                {
                    Aga.Controls.Tree.Node node = model.Nodes[i - 1].Nodes[j - 1];
                    LightingDay tag = (LightingDay)node.Tag;
                    try
                    {
                        DateTime dat = new DateTime(DateTime.Today.Year, i, j);
                        set.Calc(dat);
                    }
                    catch
                    {
                    }
                    LightingItem item = new LightingItem
                    {
                        Time = set.SunRise
                    };
                    this.AddPoint(node, item);
                    item = new LightingItem
                    {
                        Time = set.SunSet
                    };
                    this.AddPoint(node, item);
                }
            }
            this.treeLights.Model = model;
        }

        /// <summary>
        /// Clears the schedule and adds only twilight begin and twilight end to each day, the same
        /// as FillRiseSetTwilight(2).
        /// </summary>
        private void mFillTwilight_Click(object sender, EventArgs e)
        {
            this.LightingInit(true);
            TreeModel model = (TreeModel)this.treeLights.Model;
            SunRiseSet set = new SunRiseSet(this._geoSettings.Latitude, this._geoSettings.Longitude, (byte)this._geoSettings.Zone, this._geoSettings.TwilightCorner);
            for (int i = 1; i < 13; i++)
            {
                for (int j = 1; j <= DateTime.DaysInMonth(1980, i); j++)
                {
                    Aga.Controls.Tree.Node node = model.Nodes[i - 1].Nodes[j - 1];
                    LightingDay tag = (LightingDay)node.Tag;
                    try
                    {
                        DateTime dat = new DateTime(DateTime.Today.Year, i, j);
                        set.Calc(dat);
                    }
                    catch
                    {
                    }
                    LightingItem item = new LightingItem
                    {
                        Time = set.TwilightBegin
                    };
                    this.AddPoint(node, item);
                    item = new LightingItem
                    {
                        Time = set.TwilightEnd
                    };
                    this.AddPoint(node, item);
                }
            }
            this.treeLights.Model = model;
        }

        /// <summary>
        /// Opens the template window as an owned, non-modal form and passes this control to it.
        /// </summary>
        private void bPatterns_Click(object sender, EventArgs e)
        {
            FTemplateOnOff off = new FTemplateOnOff(this);
            off.Show(this);
        }

        /// <summary>
        /// Replaces the schedule with lines from a CSV file shaped as date;time;bit;bit and so on.
        /// The date picks the day, the time becomes the point, and each further field sets one
        /// register bit.
        /// </summary>
        private void bLoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = "csv-файлы|*.csv|Все файлы|*.*",
                CheckFileExists = true
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string extension = Path.GetExtension(dialog.FileName);
                // The extension test is case-sensitive, so a file ending in ".CSV" gets the second
                // message and is not loaded.
                if ((extension == ".xls") || (extension == ".xlsx"))
                {
                    MessageBox.Show("Сохраните файл из Excel в формате \"CSV (MS-DOS)\".");
                }
                else if (extension != ".csv")
                {
                    MessageBox.Show("Файл должен быть в формате \"CSV (MS-DOS)\".");
                }
                else
                {
                    this.LightingInit(true);
                    using (StreamReader reader = new StreamReader(File.Open(dialog.FileName, FileMode.Open, FileAccess.Read)))
                    {
                        while (!reader.EndOfStream)
                        {
                            string str = reader.ReadLine();
                            if (!string.IsNullOrEmpty(str))
                            {
                                string[] source = str.Split(new char[] { ';' });
                                DateTime time;
                                DateTime time2;
                                // A non-empty line needs at least two fields. A line whose date or
                                // time fails to parse is skipped without a message.
                                if (DateTime.TryParse(source[0], out time) && DateTime.TryParse(source[1], out time2))
                                {
                                    List<bool> values = new List<bool>();
                                    for (int i = 2; i < source.Length; i++)
                                    {
                                        // Only the exact text "1" sets a bit. "0", empty fields
                                        // and any other text clear it.
                                        values.Add(source[i] == "1");
                                    }
                                    // Only the day and month of the date are used, so the year in
                                    // the file does not matter.
                                    LightingDay day = this._Lighting[time.Day, time.Month];
                                    LightingItem item = new LightingItem
                                    {
                                        Time = time2
                                    };
                                    for (int j = 0; j < values.Count; j++)
                                    {
                                        item.Register[j] = values[j];
                                    }
                                    // Items are appended in file order without sorting. FillTree
                                    // then merges equal times, and AddPoint-style ordering does
                                    // not apply here.
                                    day.Items.Add(item);
                                }
                            }
                        }
                        reader.ReadLine();
                    }
                    // Rebuilds the tree from the loaded model. The snapshot is not refreshed, so
                    // Restore goes back to the state before the import.
                    this.FillTree();
                }
            }
        }

        /// <summary>
        /// Writes the CSV format that bLoadFile_Click reads, with one line per point.
        /// </summary>
        private void bSaveFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                AddExtension = true,
                DefaultExt = "csv",
                Filter = "csv-файлы|*.csv"
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                using (StreamWriter writer = new StreamWriter(File.Open(dialog.FileName, FileMode.Create, FileAccess.Write)))
                {
                    // 0x16e is 366, which matches the number of day nodes LightingInit builds from
                    // 1980.
                    for (int i = 0; i < 0x16e; i++)
                    {
                        LightingDay day = this._Lighting[i];
                        StringBuilder builder = new StringBuilder();
                        // Dates are always written with the year 1980. The loader ignores the
                        // year, so the year has no effect when the file is read back.
                        DateTime time = new DateTime(1980, day.PointMonth, day.PointDay);
                        for (int j = 0; j < day.Items.Count; j++)
                        {
                            LightingItem item = day.Items[j];
                            DateTime time2 = item.Time;
                            // A point on 5 March at 18:30 with bits 1,0 is written as
                            // "05.03.1980;18:30;1;0".
                            builder.Append(string.Format("{0:dd.MM.yyyy};{1:HH:mm}", time, time2));
                            for (int k = 0; k < item.Register.Length; k++)
                            {
                                builder.Append(";" + (item.Register[k] ? "1" : "0"));
                            }
                            builder.AppendLine();
                        }
                        // WriteLine adds its own line break after the builder's per-item breaks,
                        // so each day ends with a blank line and empty days write only a blank
                        // line. The loader skips empty lines.
                        writer.WriteLine(builder.ToString());
                    }
                }
            }
        }


        /// <summary>
        /// Standard designer disposal of the components container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar and a tree with 12 columns: column 0 holds the time text and is 150
        /// wide, and columns 1 to 11 are hidden icon columns until RecalcRegister shows them.
        /// NodeIcon controls 1 to 10 bind columns 1 to 10 to properties L0 to L9. Column 11, headed
        /// "10", has no node control. The Load handler is attached here so the geo settings are
        /// read when the control loads.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LightingControlView));
            TreeColumn column = new TreeColumn();
            TreeColumn column2 = new TreeColumn();
            TreeColumn column3 = new TreeColumn();
            TreeColumn column4 = new TreeColumn();
            TreeColumn column5 = new TreeColumn();
            TreeColumn column6 = new TreeColumn();
            TreeColumn column7 = new TreeColumn();
            TreeColumn column8 = new TreeColumn();
            TreeColumn column9 = new TreeColumn();
            TreeColumn column10 = new TreeColumn();
            TreeColumn column11 = new TreeColumn();
            TreeColumn column12 = new TreeColumn();
            this.toolStrip2 = new ToolStrip();
            this.bLoadFile = new ToolStripButton();
            this.bSaveFile = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.mAddPoint = new ToolStripButton();
            this.bEdit = new ToolStripButton();
            this.mPointRemove = new ToolStripButton();
            this.bClearAll = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.mCollapse = new ToolStripButton();
            this.mExpand = new ToolStripButton();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.mLoadLights = new ToolStripButton();
            this.mSaveLights = new ToolStripButton();
            this.mRestore = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.mGeoSetting = new ToolStripButton();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.mFillRiseSetTwilight = new ToolStripMenuItem();
            this.mFillRaiseSet = new ToolStripMenuItem();
            this.mFillTwilight = new ToolStripMenuItem();
            this.bPatterns = new ToolStripButton();
            this.treeLights = new TreeViewAdv();
            this.nodeText = new NodeTextBox();
            this.nodeIcon1 = new NodeIcon();
            this.nodeIcon2 = new NodeIcon();
            this.nodeIcon3 = new NodeIcon();
            this.nodeIcon4 = new NodeIcon();
            this.nodeIcon5 = new NodeIcon();
            this.nodeIcon6 = new NodeIcon();
            this.nodeIcon7 = new NodeIcon();
            this.nodeIcon8 = new NodeIcon();
            this.nodeIcon9 = new NodeIcon();
            this.nodeIcon10 = new NodeIcon();
            this.toolStrip2.SuspendLayout();
            base.SuspendLayout();
            this.toolStrip2.CanOverflow = false;
            this.toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new ToolStripItem[] { this.bLoadFile, this.bSaveFile, this.toolStripSeparator1, this.mAddPoint, this.bEdit, this.mPointRemove, this.bClearAll, this.toolStripSeparator6, this.mCollapse, this.mExpand, this.toolStripSeparator7, this.mLoadLights, this.mSaveLights, this.mRestore, this.toolStripSeparator8, this.mGeoSetting, this.toolStripDropDownButton1, this.bPatterns });
            this.toolStrip2.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip2.Location = new Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new Size(0x23e, 0x19);
            this.toolStrip2.Stretch = true;
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            this.bLoadFile.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bLoadFile.Image = (Image)resources.GetObject("bLoadFile.Image");
            this.bLoadFile.ImageTransparentColor = Color.Magenta;
            this.bLoadFile.Name = "bLoadFile";
            this.bLoadFile.Size = new Size(0x17, 0x16);
            this.bLoadFile.Text = "toolStripButton1";
            this.bLoadFile.ToolTipText = "Загрузка расписания из файла";
            this.bLoadFile.Click += new EventHandler(this.bLoadFile_Click);
            this.bSaveFile.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bSaveFile.Image = (Image)resources.GetObject("bSaveFile.Image");
            this.bSaveFile.ImageTransparentColor = Color.Magenta;
            this.bSaveFile.Name = "bSaveFile";
            this.bSaveFile.Size = new Size(0x17, 0x16);
            this.bSaveFile.Text = "toolStripButton2";
            this.bSaveFile.ToolTipText = "Выгрузка расписания в файл";
            this.bSaveFile.Click += new EventHandler(this.bSaveFile_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 0x19);
            this.mAddPoint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mAddPoint.Image = (Image)resources.GetObject("mAddPoint.Image");
            this.mAddPoint.ImageTransparentColor = Color.Magenta;
            this.mAddPoint.Name = "mAddPoint";
            this.mAddPoint.Size = new Size(0x17, 0x16);
            this.mAddPoint.Text = "toolStripButton1";
            this.mAddPoint.ToolTipText = "Добавить точку в дерево";
            this.mAddPoint.Click += new EventHandler(this.mAddPoint_Click);
            this.bEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bEdit.Image = (Image)resources.GetObject("bEdit.Image");
            this.bEdit.ImageTransparentColor = Color.Magenta;
            this.bEdit.Name = "bEdit";
            this.bEdit.Size = new Size(0x17, 0x16);
            this.bEdit.Text = "toolStripButton1";
            this.bEdit.ToolTipText = "Редактировать";
            this.bEdit.Click += new EventHandler(this.bEdit_Click);
            this.mPointRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mPointRemove.Image = (Image)resources.GetObject("mPointRemove.Image");
            this.mPointRemove.ImageTransparentColor = Color.Magenta;
            this.mPointRemove.Name = "mPointRemove";
            this.mPointRemove.Size = new Size(0x17, 0x16);
            this.mPointRemove.Text = "toolStripButton2";
            this.mPointRemove.ToolTipText = "Удалить точку";
            this.mPointRemove.Click += new EventHandler(this.mPointRemove_Click);
            this.bClearAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bClearAll.Image = (Image)resources.GetObject("bClearAll.Image");
            this.bClearAll.ImageTransparentColor = Color.Magenta;
            this.bClearAll.Name = "bClearAll";
            this.bClearAll.Size = new Size(0x17, 0x16);
            this.bClearAll.Text = "toolStripButton1";
            this.bClearAll.ToolTipText = "Очистить всё";
            this.bClearAll.Click += new EventHandler(this.bClearAll_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 0x19);
            this.mCollapse.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mCollapse.Image = (Image)resources.GetObject("mCollapse.Image");
            this.mCollapse.ImageTransparentColor = Color.Magenta;
            this.mCollapse.Name = "mCollapse";
            this.mCollapse.Size = new Size(0x17, 0x16);
            this.mCollapse.Text = "toolStripButton3";
            this.mCollapse.ToolTipText = "Свернуть узлы дерева";
            this.mExpand.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mExpand.Image = (Image)resources.GetObject("mExpand.Image");
            this.mExpand.ImageTransparentColor = Color.Magenta;
            this.mExpand.Name = "mExpand";
            this.mExpand.Size = new Size(0x17, 0x16);
            this.mExpand.Text = "toolStripButton4";
            this.mExpand.ToolTipText = "Развернуть узлы дерева";
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(6, 0x19);
            this.mLoadLights.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mLoadLights.Image = (Image)resources.GetObject("mLoadLights.Image");
            this.mLoadLights.ImageTransparentColor = Color.Black;
            this.mLoadLights.Name = "mLoadLights";
            this.mLoadLights.Size = new Size(0x17, 0x16);
            this.mLoadLights.Text = "toolStripButton5";
            this.mLoadLights.ToolTipText = "Загрузка из таблицы байтов";
            this.mLoadLights.Click += new EventHandler(this.mLoadLights_Click);
            this.mSaveLights.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mSaveLights.Image = (Image)resources.GetObject("mSaveLights.Image");
            this.mSaveLights.ImageTransparentColor = Color.Black;
            this.mSaveLights.Name = "mSaveLights";
            this.mSaveLights.Size = new Size(0x17, 0x16);
            this.mSaveLights.Text = "toolStripButton6";
            this.mSaveLights.ToolTipText = "Сохранение в таблицы байтов на диске";
            this.mSaveLights.Click += new EventHandler(this.mSaveLights_Click);
            this.mRestore.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mRestore.Image = (Image)resources.GetObject("mRestore.Image");
            this.mRestore.ImageTransparentColor = Color.Magenta;
            this.mRestore.Name = "mRestore";
            this.mRestore.Size = new Size(0x17, 0x16);
            this.mRestore.Text = "toolStripButton1";
            this.mRestore.ToolTipText = "Отменить изменения";
            this.mRestore.Click += new EventHandler(this.mRestore_Click);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new Size(6, 0x19);
            this.mGeoSetting.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mGeoSetting.Image = (Image)resources.GetObject("mGeoSetting.Image");
            this.mGeoSetting.ImageTransparentColor = Color.Magenta;
            this.mGeoSetting.Name = "mGeoSetting";
            this.mGeoSetting.Size = new Size(0x17, 0x16);
            this.mGeoSetting.Text = "toolStripButton7";
            this.mGeoSetting.ToolTipText = "Параметры заполнения точек освещения";
            this.mGeoSetting.Click += new EventHandler(this.mGeoSetting_Click);
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { this.mFillRiseSetTwilight, this.mFillRaiseSet, this.mFillTwilight });
            this.toolStripDropDownButton1.Image = (Image)resources.GetObject("toolStripDropDownButton1.Image");
            this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new Size(0x57, 0x16);
            this.toolStripDropDownButton1.Text = "Заполнение";
            this.toolStripDropDownButton1.ToolTipText = "Заполнение дерева временем восходов / закатов";
            this.mFillRiseSetTwilight.Name = "mFillRiseSetTwilight";
            this.mFillRiseSetTwilight.Size = new Size(0xe5, 0x16);
            this.mFillRiseSetTwilight.Text = "Восходы / закаты и сумерки";
            this.mFillRiseSetTwilight.Click += new EventHandler(this.mFillRiseSetTwilight_Click);
            this.mFillRaiseSet.Name = "mFillRaiseSet";
            this.mFillRaiseSet.Size = new Size(0xe5, 0x16);
            this.mFillRaiseSet.Text = "Только восходы / закаты";
            this.mFillRaiseSet.Click += new EventHandler(this.mFillRaiseSet_Click);
            this.mFillTwilight.Name = "mFillTwilight";
            this.mFillTwilight.Size = new Size(0xe5, 0x16);
            this.mFillTwilight.Text = "Только сумерки";
            this.mFillTwilight.Click += new EventHandler(this.mFillTwilight_Click);
            this.bPatterns.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bPatterns.Image = (Image)resources.GetObject("bPatterns.Image");
            this.bPatterns.ImageTransparentColor = Color.Magenta;
            this.bPatterns.Name = "bPatterns";
            this.bPatterns.Size = new Size(0x17, 0x16);
            this.bPatterns.Text = "toolStripButton1";
            this.bPatterns.ToolTipText = @"Использование шаблонов для заполнения";
            this.bPatterns.Click += new EventHandler(this.bPatterns_Click);
            this.treeLights.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeLights.BackColor = SystemColors.Window;
            column.Header = "";
            column.Width = 150;
            column2.Header = "0";
            column2.IsVisible = false;
            column2.TextAlign = HorizontalAlignment.Center;
            column2.Width = 0x12;
            column3.Header = "1";
            column3.IsVisible = false;
            column3.TextAlign = HorizontalAlignment.Center;
            column3.Width = 0x12;
            column4.Header = "2";
            column4.IsVisible = false;
            column4.TextAlign = HorizontalAlignment.Center;
            column4.Width = 0x12;
            column5.Header = "3";
            column5.IsVisible = false;
            column5.TextAlign = HorizontalAlignment.Center;
            column5.Width = 0x12;
            column6.Header = "4";
            column6.IsVisible = false;
            column6.TextAlign = HorizontalAlignment.Center;
            column6.Width = 0x12;
            column7.Header = "5";
            column7.IsVisible = false;
            column7.TextAlign = HorizontalAlignment.Center;
            column7.Width = 0x12;
            column8.Header = "6";
            column8.IsVisible = false;
            column8.TextAlign = HorizontalAlignment.Center;
            column8.Width = 0x12;
            column9.Header = "7";
            column9.IsVisible = false;
            column9.TextAlign = HorizontalAlignment.Center;
            column9.Width = 0x12;
            column10.Header = "8";
            column10.IsVisible = false;
            column10.TextAlign = HorizontalAlignment.Center;
            column10.Width = 0x12;
            column11.Header = "9";
            column11.IsVisible = false;
            column11.TextAlign = HorizontalAlignment.Center;
            column11.Width = 0x12;
            column12.Header = "10";
            column12.IsVisible = false;
            column12.TextAlign = HorizontalAlignment.Center;
            column12.Width = 0x12;
            this.treeLights.Columns.Add(column);
            this.treeLights.Columns.Add(column2);
            this.treeLights.Columns.Add(column3);
            this.treeLights.Columns.Add(column4);
            this.treeLights.Columns.Add(column5);
            this.treeLights.Columns.Add(column6);
            this.treeLights.Columns.Add(column7);
            this.treeLights.Columns.Add(column8);
            this.treeLights.Columns.Add(column9);
            this.treeLights.Columns.Add(column10);
            this.treeLights.Columns.Add(column11);
            this.treeLights.Columns.Add(column12);
            this.treeLights.Cursor = Cursors.Default;
            this.treeLights.DragDropMarkColor = Color.Black;
            this.treeLights.LineColor = SystemColors.ControlDarkDark;
            this.treeLights.Location = new Point(1, 28);
            this.treeLights.Model = null;
            this.treeLights.Name = "treeLights";
            this.treeLights.NodeControls.Add(this.nodeText);
            this.treeLights.NodeControls.Add(this.nodeIcon1);
            this.treeLights.NodeControls.Add(this.nodeIcon2);
            this.treeLights.NodeControls.Add(this.nodeIcon3);
            this.treeLights.NodeControls.Add(this.nodeIcon4);
            this.treeLights.NodeControls.Add(this.nodeIcon5);
            this.treeLights.NodeControls.Add(this.nodeIcon6);
            this.treeLights.NodeControls.Add(this.nodeIcon7);
            this.treeLights.NodeControls.Add(this.nodeIcon8);
            this.treeLights.NodeControls.Add(this.nodeIcon9);
            this.treeLights.NodeControls.Add(this.nodeIcon10);
            this.treeLights.SelectedNode = null;
            this.treeLights.SelectionMode = TreeSelectionMode.MultiSameParent;
            this.treeLights.Size = new Size(0x23a, 0x1eb);
            this.treeLights.TabIndex = 2;
            this.treeLights.UseColumns = true;
            this.treeLights.MouseClick += new MouseEventHandler(this.treeLights_MouseClick);
            this.nodeText.DataPropertyName = "Text";
            this.nodeText.MaxLength = 0x8000;
            this.nodeIcon1.Column = 1;
            this.nodeIcon1.DataPropertyName = "L0";
            this.nodeIcon2.Column = 2;
            this.nodeIcon2.DataPropertyName = "L1";
            this.nodeIcon3.Column = 3;
            this.nodeIcon3.DataPropertyName = "L2";
            this.nodeIcon4.Column = 4;
            this.nodeIcon4.DataPropertyName = "L3";
            this.nodeIcon5.Column = 5;
            this.nodeIcon5.DataPropertyName = "L4";
            this.nodeIcon6.Column = 6;
            this.nodeIcon6.DataPropertyName = "L5";
            this.nodeIcon7.Column = 7;
            this.nodeIcon7.DataPropertyName = "L6";
            this.nodeIcon8.Column = 8;
            this.nodeIcon8.DataPropertyName = "L7";
            this.nodeIcon9.Column = 9;
            this.nodeIcon9.DataPropertyName = "L8";
            this.nodeIcon10.Column = 10;
            this.nodeIcon10.DataPropertyName = "L9";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.toolStrip2);
            base.Controls.Add(this.treeLights);
            base.Name = "LightingControlView";
            base.Size = new Size(0x23e, 0x20a);
            base.Load += new EventHandler(this.LightingControlView_Load);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        // Классы
        public class LightNode : Aga.Controls.Tree.Node
        {
			/// <summary>
			/// Time of day of the point, with seconds and milliseconds always cleared by the
			/// setter.
			/// </summary>
			private DateTime _time;
			/// <summary>
			/// Bit per output line. Bit n is shown by property Ln in icon column n + 1.
			/// </summary>
			private BitArray _register;

			// Методы
			public LightNode(DateTime time, BitArray bits = null) 
                : base (time.ToString("HH:mm"))
            {
                // In the constructor Parent is still null, so the setter only trims the value and
                // sets the text, without reordering.
                this.Time = time;
                if (bits == null)
                {
                    // With no bits given, a zeroed array of LightingControl.sizeReg * 8 bits is
                    // created. Tag is still null here, so no item receives it yet.
                    this.Register = new BitArray(LightingControl.sizeReg * 8);
                }
                else
                {
                    this.Register = bits;
                }
            }

            /// <summary>
            /// Assigns this node's BitArray to the tagged LightingItem. Does nothing when the node
            /// has no item.
            /// </summary>
            public void SyncRegister()
            {
                if (this.Tag != null)
                {
                    ((LightingItem)this.Tag).Register = this._register;
                }
            }

            // Свойства
            public DateTime Time
            {
                get
                {
                    return this._time;
                }
                set
                {
                    // Trims the value to whole minutes, so 18:42:37.250 becomes 18:42:00, and the
                    // text shows 18:42.
                    this._time = value.AddSeconds((double)-value.Second).AddMilliseconds((double)-value.Millisecond);
                    this.Text = this._time.ToString("HH:mm");
                    // The position is read before the node is removed. After that, the node is put
                    // back before the first sibling whose time is at or after the new time,
                    // keeping the day sorted.
                    int index = this.Index;
                    Node parent = this.Parent;
                    if (parent != null)
                    {
                        Node node = parent as Node;
                        node.Nodes.RemoveAt(index);
                        // The search runs after the node has been removed, so it compares only
                        // against the other points of the day.
                        Node following = node.Nodes.FirstOrDefault<Node>(delegate(Node p)
                        {
                            return ((LightingControlView.LightNode) p).Time.TimeOfDay >= this._time.TimeOfDay;
                        });
                        if (following == null)
                        {
                            node.Nodes.Add(this);
                        }
                        else
                        {
                            node.Nodes.Insert(following.Index, this);
                        }
                        // The item's time is updated, and the day's Items list is re-sorted by
                        // time of day, so the model order follows the moved node.
                        if (this.Tag != null)
                        {
                            ((LightingItem)this.Tag).Time = this._time;
                            ((LightingDay)Parent.Tag).Items.Sort((Comparison<LightingItem>)((p1, p2) => p1.Time.TimeOfDay.CompareTo(p2.Time.TimeOfDay)));
                        }
                    }
                }
            }

            public BitArray Register
            {
                get
                {
                    return this._register;
                }
                set
                {
                    // A new array is assigned to the tagged item as well, so the node and the item
                    // keep referring to the same bits.
                    this._register = value;
                    if (this.Tag != null)
                    {
                        ((LightingItem)this.Tag).Register = this._register;
                    }
                }
            }

            /// <summary>
            /// Icon for bit 0: the checked image when the bit is set, the unchecked image when it
            /// is clear, and null when there is no register. The tree reads it through
            /// DataPropertyName "L0", and L1 to L9 follow the same pattern.
            /// </summary>
            public Image L0
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[0])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L1
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[1])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Icon for bit 10. No NodeIcon in InitializeComponent binds to "L10", so the tree
            /// never shows it.
            /// </summary>
            public Image L10
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[10])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L2
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[2])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L3
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[3])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L4
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[4])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L5
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[5])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L6
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[6])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L7
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[7])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L8
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[8])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }

            public Image L9
            {
                get
                {
                    if (this.Register != null)
                    {
                        if (!this.Register[9])
                        {
                            return Resources.LightUnCheck;
                        }
                        else
                        {
                            return Resources.LightCheck;
                        }
                    }
                    return null;
                }
            }
        }
    }
}
