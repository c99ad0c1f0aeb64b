/*
 * Builds an on/off switching template and writes it into the day schedules of the LightingControl
 * held by a LightingControlView. The first tab places up to four points per day at twilight begin,
 * sunrise, sunset and twilight end, each moved before or after by a chosen shift. Each of these
 * points carries line states edited by clicking image labels bound, through BindingSources, to
 * four PatternReg objects. It applies to the days picked by the scope checkboxes and the tree
 * selection. The second tab edits a PatternTable of consecutive periods, each a list of timed
 * PatternPoints, browsed through CurrentPeriod; CommitTable appends those points to every day of
 * the year. Both commit paths finish with _lcv.FillTree so the tree shows the new items.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using System.Collections.Generic;
using System.Linq;

namespace DevicesConfig.GSM_ASUNO
{
    internal partial class FTemplateOnOff : Form
    {
        /// <summary>
        /// Tree of the owning view; its selected nodes choose the target days. Level 1 is a month,
        /// level 2 a day, and deeper levels are the items of a day.
        /// </summary>
        TreeViewAdv _tree;
        LightingControlView _lcv;
        /// <summary>
        /// One bit per output line for each sun event, sized by LightingControl.outLinesCount in
        /// the constructor.
        /// </summary>
        BitArray TwiRiseReg;
        BitArray TwiSetReg;
        BitArray RiseReg;
        BitArray SetReg;
        /// <summary>
        /// Wrappers over the four registers that the label bindings and FillDay read. RI1..RI10 are
        /// bound to the labels' ImageIndex. 0, 1 and 2 pick the images keyed nothing.ico, Gray.png
        /// and Green.png.
        /// </summary>
        PatternReg TwiRise;
        PatternReg TwiSet;
        PatternReg Rise;
        PatternReg Set;

        /// <summary>
        /// All periods of the table tab, built from the period length, the mode and the view's
        /// MaxSwitch.
        /// </summary>
        PatternTable _table;
        /// <summary>
        /// The period currently bound to the grid, always _table[_currentPeriod] once CurrentPeriod
        /// has been set.
        /// </summary>
        PatternPoints _currentPeriodList;
        int _currentPeriod;
        /// <summary>
        /// The setter ignores indexes outside 0.._table.Count-1, so stepping back from the first
        /// period or forward from the last changes nothing. A valid index ends any pending edit,
        /// rebinds the grid to that period and shows its From and To dates in the toolbar label, as
        /// in "c 1 марта по 5 марта".
        /// </summary>
        int CurrentPeriod { get { return _currentPeriod; } set { if (value < 0 || value > _table.Count - 1) return; _currentPeriod = value; _currentPeriodList = _table[value]; bindPeriod.EndEdit(); bindPeriod.DataSource = _currentPeriodList; labelCurPeriod.Text = string.Format("c {0:d MMMM} по {1:d MMMM}", _currentPeriodList.From, _currentPeriodList.To); } }

        /// <summary>
        /// The order of the steps matters. Several assignments raise event handlers that expect the
        /// fields set before them.
        /// </summary>
        public FTemplateOnOff(LightingControlView lcv)
        {
            InitializeComponent();

            _tree = lcv.treeLights;
            _lcv = lcv;

            //установки по умолчанию
            cbRise.SelectedIndex = cbSet.SelectedIndex = cbTwiRise.SelectedIndex = cbTwiSet.SelectedIndex = 0;
            // A DateTime of today at midnight means each shift starts at 00:00. FillDay uses only
            // the Hour and Minute of these pickers.
            dateShiftTwiRise.Value = dateShiftTwiSet.Value = dateShiftRise.Value = dateShiftSet.Value = DateTime.Today;

            // The registers are sized by outLinesCount, so lines beyond it never appear in the
            // shift pattern.
            TwiRiseReg = new BitArray((int)LightingControl.outLinesCount);
            TwiSetReg = new BitArray((int)LightingControl.outLinesCount);
            RiseReg = new BitArray((int)LightingControl.outLinesCount);
            SetReg = new BitArray((int)LightingControl.outLinesCount);

            TwiRise = new PatternReg(TwiRiseReg);
            TwiSet = new PatternReg(TwiSetReg);
            Rise = new PatternReg(RiseReg);
            Set = new PatternReg(SetReg);
            bindRise.DataSource = Rise;
            bindSet.DataSource = Set;
            bindTwiRise.DataSource = TwiRise;
            bindTwiSet.DataSource = TwiSet;

            // Setting these to true raises their CheckedChanged handlers, which enable the
            // matching combo, shift picker and line panel.
            cbRiseLabel.Checked = cbSetLabel.Checked = cbTwiRiseLabel.Checked = cbTwiSetLabel.Checked = true;

            // The table must exist before the next line: setting SelectedIndex raises
            // cbPeriodMode_SelectedIndexChanged, which writes _table.Mode and sets CurrentPeriod.
            _table = new PatternTable((int)numPeriod.Value, imageList, cbPeriodMode.SelectedIndex, _lcv.Lighting.MaxSwitch);
            cbPeriodMode.SelectedIndex = 0;
            // The designer already sets 5, so this assignment normally leaves the value unchanged.
            numPeriod.Value = 5;
            dgvPoints.AutoGenerateColumns = false;
            _currentPeriodList = _table[0];
            for (int i = 0; i < LightingControl.outLinesCount; i++)
            {
                dgvPoints.Columns[i + 1].Visible = true;
            }
            for (int i = (int)LightingControl.outLinesCount; i < 10; i++)
            {
                dgvPoints.Columns[i + 1].Visible = false;
            }
            bindPeriod.DataSource = _currentPeriodList;
        }

        /// <summary>
        /// buttonclose is hidden but is the form's CancelButton, so Escape also comes here and
        /// closes the form with Cancel.
        /// </summary>
        private void buttonclose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The toolbar Close button reuses the cancel path; the handler ignores its arguments.
        /// </summary>
        private void bClose_Click(object sender, EventArgs e)
        {
            buttonclose_Click(null, null);
        }

        /// <summary>
        /// Docks the form against the right edge of its Owner, so the form must be shown with an
        /// owner. With an owner at Left 100 and Width 800, the form moves to X 900, level with the
        /// owner's top.
        /// </summary>
        private void FTemplateOnOff_Shown(object sender, EventArgs e)
        {
            Point p = this.Location;
            p.X = this.Owner.Left + this.Owner.Width;
            p.Y = this.Owner.Top;
            this.Location = p;
        }

        /// <summary>
        /// Tab 0 applies the shift pattern and tab 1 applies the period table.
        /// </summary>
        private void bCommit_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                // With no scope chosen, Day is checked and the click ends without changes, so the
                // user sees the default and presses Apply again.
                if (!cbDay.Checked && !cbMonth.Checked && !cbSelect.Checked && !cbYear.Checked)
                {
                    cbDay.Checked = true;
                    return;
                }
                // Every scope except the whole year needs a tree selection.
                if (!cbYear.Checked && _tree.SelectedNodes.Count == 0)
                {
                    MessageBox.Show("Выберите элементы в дереве.", "Внимание");
                    return;
                }
                // Only the first selected node's level is checked. Day scope needs a node at level
                // 2 or deeper, and month scope needs level 1 or deeper.
                if (cbDay.Checked && _tree.SelectedNodes[0].Level < 2)
                {
                    MessageBox.Show("Выберите элементы нужных дней в дереве.", "Внимание");
                    return;
                }
                if (cbMonth.Checked && _tree.SelectedNodes[0].Level < 1)
                {
                    MessageBox.Show("Выберите элементы нужных месяцев в дереве.", "Внимание");
                    return;
                }

                // результирующий массив
                TreeNodeAdv[] select;
                // For the whole year the root's children are passed. CommitShiftPattern's year
                // branch walks the calendar itself and does not read this array.
                if (cbYear.Checked) select = _tree.Root.Children.ToArray();
                else select = _tree.SelectedNodes.ToArray();
                CommitShiftPattern(select);
            }
            else
            {
                CommitTable();
            }
        }

        /// <summary>
        /// Appends the table's points to every day of the year 1980. The day's existing items are
        /// not removed. 1980 is a leap year, so 29 February is included.
        /// </summary>
        void CommitTable()
        {
            LightingControl drawing = _lcv.Lighting;
            // cnt is the register length of the first item of day 1 of month 1; the indexer is
            // used as drawing[day, month].
            int cnt = drawing[1, 1].Items[0].Register.Length;
            int j = 0;
            //регистр предыдущих изменений
            BitArray prevReg = new BitArray(cnt);
            BitArray defReg = new BitArray(cnt);

            for (int mm = 1; mm < 13; mm++)
            {
                // DaysInMonth for 1980 gives 29 for February and the usual lengths for the other
                // months.
                for (int dd = 1; dd <= DateTime.DaysInMonth(1980, mm); dd++)
                {
                    LightingDay day = drawing[dd, mm];
                    var nextPeriod = _table[j];
                    // Period j moves on once the day is past its To date. If period j ends on 5
                    // January, then on 6 January j becomes j+1. Only one step is taken per day.
                    if (nextPeriod.To.Month < mm || (nextPeriod.To.Month == mm && nextPeriod.To.Day < dd))
                    {
                        // When no period follows, the loop for the month breaks. Each later month
                        // also breaks on its first day, since the last period's To lies before it,
                        // so those days receive no points.
                        if (_table.Count <= j + 1) break;
                        nextPeriod = _table[++j];
                    }
                    foreach (var p in nextPeriod)
                    {
                        // Each point becomes an item dated on the current day at the point's hours
                        // and minutes, with seconds at 0.
                        LightingItem li = new LightingItem() { Time = new DateTime(1980, mm, dd, p.Time.Hours, p.Time.Minutes, 0) };
                        // The item's register is set from the point's bits through Assigned.
                        li.Register = li.Register.Assigned(p.Register.Register);
                        day.Items.Add(li);
                    }
                    if (nextPeriod.Count > 0)
                        prevReg = nextPeriod[nextPeriod.Count - 1].Register.Register;
                    else
                        prevReg = defReg;

                    if (prevReg.Length > cnt)
                    {
                        prevReg.Length = cnt;
                    }
                }
            }

            _lcv.FillTree();
        }

        /// <summary>
        /// Writes the shift pattern into existing items of the days chosen by the scope checkboxes
        /// and the selection. It then refreshes the tree.
        /// </summary>
        void CommitShiftPattern(TreeNodeAdv[] select)
        {
            LightingControl drawing = _lcv.Lighting;

            // ml counts the enabled sun events. If all are unchecked nothing is changed. Otherwise
            // MaxSwitch becomes that count: sunrise and sunset alone give 2.
            int ml = (cbTwiRiseLabel.Checked ? 1 : 0) + (cbRiseLabel.Checked ? 1 : 0) + (cbSetLabel.Checked ? 1 : 0) + (cbTwiSetLabel.Checked ? 1 : 0);
            if (ml == 0) return;
            _lcv.Lighting.MaxSwitch = (byte)ml;

            // One sun-time calculator is shared by every FillDay call; FillDay recalculates it for
            // each day's date.
            SunRiseSet RiseSets = _lcv.RiseSet();
            List<LightingDay> lsday = new List<LightingDay>();

            if (cbSelect.Checked)
            {//для выделенного в дереве
                // The first selected node's level decides how every selected node is read. For
                // months, the Tag of each child Node is taken as a LightingDay.
                if (select[0].Level == 1)
                {//то выделен месяц
                    foreach (var t in select)
                    {
                        foreach (Node t1 in (t.Tag as Node).Nodes)
                        {
                            lsday.Add(t1.Tag as LightingDay);
                        }
                    }
                }
                else if (select[0].Level == 2)
                {//выделен день
                    foreach (var t in select)
                    {
                        Node nd = t.Tag as Node;
                        lsday.Add(nd.Tag as LightingDay);
                    }
                }
                else
                {//то выделен час
                    // For an item-level selection only the first node is used, and its parent Node
                    // carries the day.
                    lsday.Add((((Node)select[0].Tag).Parent).Tag as LightingDay);
                }
                foreach (LightingDay day in lsday)
                {
                    FillDay(day, RiseSets);
                }
            }
            else if (cbYear.Checked)
            {
                //весь год
                for (int mm = 1; mm < 13; mm++)
                {
                    // The year scope visits every day of 1980, 366 days, through the
                    // LightingControl indexer.
                    for (int dd = 1; dd <= DateTime.DaysInMonth(1980, mm); dd++)
                    {
                        LightingDay day = drawing[dd, mm];
                        FillDay(day, RiseSets);
                    }
                }
            }
            else if (cbDay.Checked)
            {
                // A node below day level stands for its day through its parent; otherwise each
                // selected node is itself a day.
                if (select[0].Level > 2)
                {
                    lsday.Add((((Node)select[0].Tag).Parent).Tag as LightingDay);
                }
                else
                {
                    foreach (var t in select)
                    {
                        Node nd = t.Tag as Node;
                        lsday.Add(nd.Tag as LightingDay);
                    }
                }
                foreach (LightingDay day in lsday)
                {
                    FillDay(day, RiseSets);
                }
            }
            else if (cbMonth.Checked)
            {
                // A day node's parent is its month, and an item node's grandparent is its month.
                // Only the first selected node's month is filled.
                if (select[0].Level > 1)
                {
                    Node monthNode = ((Node)select[0].Tag).Parent;
                    if (select[0].Level > 2) monthNode = monthNode.Parent;
                    foreach (Node nd in monthNode.Nodes)
                    {
                        lsday.Add(nd.Tag as LightingDay);
                    }
                }
                else
                {
                    // For month nodes, every day under each selected month is collected.
                    foreach (var t in select)
                    {
                        foreach (Node nd in (t.Tag as Node).Nodes)
                            lsday.Add(nd.Tag as LightingDay);
                    }
                }
                foreach (LightingDay day in lsday)
                {
                    FillDay(day, RiseSets);
                }
            }
            else
            {
                foreach (LightingDay day in lsday)
                {
                    FillDay(day, RiseSets);
                }
            }

            // Rebuilds the view's tree so the changed times and registers appear.
            _lcv.FillTree();
        }

        //заполняет заданный день согласно шаблону
        void FillDay(LightingDay lcDay, SunRiseSet RiseSets)
        {
            int index;

            var RS = RiseSets;

            // Sun times are computed for this month and day in the current year. The day is
            // clamped to the month length, so 29 February becomes 28 February in a non-leap year.
            RS.Calc(new DateTime(DateTime.Today.Year, lcDay.PointMonth, (DateTime.DaysInMonth(DateTime.Today.Year, lcDay.PointMonth) >= lcDay.PointDay) ? lcDay.PointDay : DateTime.DaysInMonth(DateTime.Today.Year, lcDay.PointMonth)));
            // Items are overwritten in order, and index moves only for enabled events. With just
            // sunrise and sunset enabled, they go to Items[0] and Items[1]. The day must already
            // hold at least as many items as there are enabled events.
            index = 0;
            if (cbTwiRiseLabel.Checked)
            {
                LightingItem li = lcDay.Items[index];
                // Combo index 0 is "до" and subtracts the shift; any other index adds it. Twilight
                // begin at 06:50 with shift 00:30 "до" gives 06:20.
                li.Time = ((cbTwiRise.SelectedIndex != 0) ? RiseSets.TwilightBegin.AddHours(dateShiftTwiRise.Value.Hour).AddMinutes(dateShiftTwiRise.Value.Minute) : RiseSets.TwilightBegin.AddHours(-dateShiftTwiRise.Value.Hour).AddMinutes(-dateShiftTwiRise.Value.Minute));
                lcDay.Items[index].Register = lcDay.Items[index].Register.Assigned(TwiRise.Register);

                index++;
            }
            if (cbRiseLabel.Checked)
            {
                LightingItem li = lcDay.Items[index];
                // Sunrise with the same rule: 07:40 with 01:15 "после" gives 08:55.
                li.Time = ((cbRise.SelectedIndex != 0) ? RiseSets.SunRise.AddHours(dateShiftRise.Value.Hour).AddMinutes(dateShiftRise.Value.Minute) : RiseSets.SunRise.AddHours(-dateShiftRise.Value.Hour).AddMinutes(-dateShiftRise.Value.Minute));
                lcDay.Items[index].Register = lcDay.Items[index].Register.Assigned(Rise.Register);

                index++;
            }
            if (cbSetLabel.Checked)
            {
                LightingItem li = lcDay.Items[index];
                // Sunset moves the same way, then takes the Set register.
                li.Time = ((cbSet.SelectedIndex != 0) ? RiseSets.SunSet.AddHours(dateShiftSet.Value.Hour).AddMinutes(dateShiftSet.Value.Minute) : RiseSets.SunSet.AddHours(-dateShiftSet.Value.Hour).AddMinutes(-dateShiftSet.Value.Minute));
                lcDay.Items[index].Register = lcDay.Items[index].Register.Assigned(Set.Register);
                index++;
            }

            if (cbTwiSetLabel.Checked)
            {
                LightingItem li = lcDay.Items[index];
                // Last event, so index is not advanced afterwards.
                li.Time = ((cbTwiSet.SelectedIndex != 0) ? RiseSets.TwilightEnd.AddHours(dateShiftTwiSet.Value.Hour).AddMinutes(dateShiftTwiSet.Value.Minute) : RiseSets.TwilightEnd.AddHours(-dateShiftTwiSet.Value.Hour).AddMinutes(-dateShiftTwiSet.Value.Minute));
                lcDay.Items[index].Register = lcDay.Items[index].Register.Assigned(TwiSet.Register);
            }
        }

        #region для включать-выключать

        /// <summary>
        /// The four scope boxes act like radio buttons: checking one clears the others. Those
        /// handlers do nothing on uncheck, so there is no recursion. Unchecking leaves all four
        /// clear, a case bCommit_Click handles.
        /// </summary>
        private void cbDay_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDay.Checked) cbMonth.Checked = cbYear.Checked = cbSelect.Checked = false;
        }

        private void cbMonth_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMonth.Checked) cbDay.Checked = cbYear.Checked = cbSelect.Checked = false;
        }

        private void cbSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSelect.Checked) cbDay.Checked = cbYear.Checked = cbMonth.Checked = false;
        }

        private void cbYear_CheckedChanged(object sender, EventArgs e)
        {
            if (cbYear.Checked) cbDay.Checked = cbSelect.Checked = cbMonth.Checked = false;
        }

        /// <summary>
        /// Toggles RI1 between 1 and 2, and any other value becomes 1. ResetCurrentItem makes the
        /// bound labels re-read RI so the image follows the new value.
        /// </summary>
        private void lTR1_Click(object sender, EventArgs e)
        {
            if (TwiRise.RI1 == 1) TwiRise.RI1 = 2;
            else TwiRise.RI1 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        /// <summary>
        /// Same toggle as lTR1_Click, applied to RI2.
        /// </summary>
        private void lTR2_Click(object sender, EventArgs e)
        {
            if (TwiRise.RI2 == 1) TwiRise.RI2 = 2;
            else TwiRise.RI2 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        /// <summary>
        /// From RI3 on, a value of 0 is left as it is, so such a label does not respond to clicks.
        /// </summary>
        private void lTR3_Click(object sender, EventArgs e)
        {
            //регистр не задействован
            if (TwiRise.RI3 == 0) return;
            //задействован
            if (TwiRise.RI3 == 1) TwiRise.RI3 = 2;
            else TwiRise.RI3 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        private void lTR4_Click(object sender, EventArgs e)
        {
            //регистр не задействован
            if (TwiRise.RI4 == 0) return;
            //задействован
            if (TwiRise.RI4 == 1) TwiRise.RI4 = 2;
            else TwiRise.RI4 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        private void lTR5_Click(object sender, EventArgs e)
        {
            //регистр не задействован
            if (TwiRise.RI5 == 0) return;
            //задействован
            if (TwiRise.RI5 == 1) TwiRise.RI5 = 2;
            else TwiRise.RI5 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        private void lTR6_Click(object sender, EventArgs e)
        {
            //регистр не задействован
            if (TwiRise.RI6 == 0) return;
            //задействован
            if (TwiRise.RI6 == 1) TwiRise.RI6 = 2;
            else TwiRise.RI6 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        private void lTR7_Click(object sender, EventArgs e)
        {
            //регистр не задействован
            if (TwiRise.RI7 == 0) return;
            //задействован
            if (TwiRise.RI7 == 1) TwiRise.RI7 = 2;
            else TwiRise.RI7 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        private void lTR8_Click(object sender, EventArgs e)
        {
            //регистр не задействован
            if (TwiRise.RI8 == 0) return;
            //задействован
            if (TwiRise.RI8 == 1) TwiRise.RI8 = 2;
            else TwiRise.RI8 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        private void lTR9_Click(object sender, EventArgs e)
        {
            //регистр не задействован
            if (TwiRise.RI9 == 0) return;
            //задействован
            if (TwiRise.RI9 == 1) TwiRise.RI9 = 2;
            else TwiRise.RI9 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        private void lTR10_Click(object sender, EventArgs e)
        {
            //регистр не задействован
            if (TwiRise.RI10 == 0) return;
            //задействован
            if (TwiRise.RI10 == 1) TwiRise.RI10 = 2;
            else TwiRise.RI10 = 1;
            bindTwiRise.ResetCurrentItem();
        }

        /// <summary>
        /// The sunrise labels follow the same rule for all ten lines: 0 is ignored, and 1 and 2
        /// swap before the binding is refreshed.
        /// </summary>
        private void lR1_Click(object sender, EventArgs e)
        {
            if (Rise.RI1 == 0)
                return;
            if (Rise.RI1 == 1)
                Rise.RI1 = 2;
            else
                Rise.RI1 = 1;
            bindRise.ResetCurrentItem();
        }

        private void lR2_Click(object sender, EventArgs e)
        {
            if (Rise.RI2 == 0)
                return;
            if (Rise.RI2 == 1)
                Rise.RI2 = 2;
            else
                Rise.RI2 = 1;

            bindRise.ResetCurrentItem();
        }

        private void lR3_Click(object sender, EventArgs e)
        {
            if (Rise.RI3 == 0)
                return;
            if (Rise.RI3 == 1)
                Rise.RI3 = 2;
            else
                Rise.RI3 = 1;

            bindRise.ResetCurrentItem();
        }

        private void lR4_Click(object sender, EventArgs e)
        {
            if (Rise.RI4 == 0)
                return;
            if (Rise.RI4 == 1)
                Rise.RI4 = 2;
            else
                Rise.RI4 = 1;

            bindRise.ResetCurrentItem();
        }

        private void lR5_Click(object sender, EventArgs e)
        {
            if (Rise.RI5 == 0)
                return;
            if (Rise.RI5 == 1)
                Rise.RI5 = 2;
            else
                Rise.RI5 = 1;

            bindRise.ResetCurrentItem();
        }

        private void lR6_Click(object sender, EventArgs e)
        {
            if (Rise.RI6 == 0)
                return;
            if (Rise.RI6 == 1)
                Rise.RI6 = 2;
            else
                Rise.RI6 = 1;

            bindRise.ResetCurrentItem();
        }

        private void lR7_Click(object sender, EventArgs e)
        {
            if (Rise.RI7 == 0)
                return;
            if (Rise.RI7 == 1)
                Rise.RI7 = 2;
            else
                Rise.RI7 = 1;

            bindRise.ResetCurrentItem();
        }

        private void lR8_Click(object sender, EventArgs e)
        {
            if (Rise.RI8 == 0)
                return;
            if (Rise.RI8 == 1)
                Rise.RI8 = 2;
            else
                Rise.RI8 = 1;

            bindRise.ResetCurrentItem();
        }

        private void lR9_Click(object sender, EventArgs e)
        {
            if (Rise.RI9 == 0)
                return;
            if (Rise.RI9 == 1)
                Rise.RI9 = 2;
            else
                Rise.RI9 = 1;

            bindRise.ResetCurrentItem();
        }

        private void lR10_Click(object sender, EventArgs e)
        {
            if (Rise.RI10 == 0)
                return;
            if (Rise.RI10 == 1)
                Rise.RI10 = 2;
            else
                Rise.RI10 = 1;

            bindRise.ResetCurrentItem();
        }

        /// <summary>
        /// The sunset labels toggle Set the same way and refresh bindSet, the source their images
        /// are bound to.
        /// </summary>
        private void lS1_Click(object sender, EventArgs e)
        {
            if (Set.RI1 == 0)
                return;

            if (Set.RI1 == 1)
                Set.RI1 = 2;
            else
                Set.RI1 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS2_Click(object sender, EventArgs e)
        {
            if (Set.RI2 == 0)
                return;

            if (Set.RI2 == 1)
                Set.RI2 = 2;
            else
                Set.RI2 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS3_Click(object sender, EventArgs e)
        {
            if (Set.RI3 == 0)
                return;

            if (Set.RI3 == 1)
                Set.RI3 = 2;
            else
                Set.RI3 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS4_Click(object sender, EventArgs e)
        {
            if (Set.RI4 == 0)
                return;

            if (Set.RI4 == 1)
                Set.RI4 = 2;
            else
                Set.RI4 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS5_Click(object sender, EventArgs e)
        {
            if (Set.RI5 == 0)
                return;

            if (Set.RI5 == 1)
                Set.RI5 = 2;
            else
                Set.RI5 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS6_Click(object sender, EventArgs e)
        {
            if (Set.RI6 == 0)
                return;
            if (Set.RI6 == 1)
                Set.RI6 = 2;
            else
                Set.RI6 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS7_Click(object sender, EventArgs e)
        {
            if (Set.RI7 == 0)
                return;
            if (Set.RI7 == 1)
                Set.RI7 = 2;
            else
                Set.RI7 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS8_Click(object sender, EventArgs e)
        {
            if (Set.RI8 == 0)
                return;
            if (Set.RI8 == 1)
                Set.RI8 = 2;
            else
                Set.RI8 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS9_Click(object sender, EventArgs e)
        {
            if (Set.RI9 == 0)
                return;
            if (Set.RI9 == 1)
                Set.RI9 = 2;
            else
                Set.RI9 = 1;

            bindSet.ResetCurrentItem();
        }

        private void lS10_Click(object sender, EventArgs e)
        {
            if (Set.RI10 == 0)
                return;
            if (Set.RI10 == 1)
                Set.RI10 = 2;
            else
                Set.RI10 = 1;

            bindSet.ResetCurrentItem();
        }

        /// <summary>
        /// The evening twilight labels toggle TwiSet and refresh bindTwiSet.
        /// </summary>
        private void lTS1_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI1 == 0)
                return;
            if (TwiSet.RI1 == 1)
                TwiSet.RI1 = 2;
            else
                TwiSet.RI1 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS2_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI2 == 0)
                return;
            if (TwiSet.RI2 == 1)
                TwiSet.RI2 = 2;
            else
                TwiSet.RI2 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS3_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI3 == 0)
                return;

            if (TwiSet.RI3 == 1)
                TwiSet.RI3 = 2;
            else
                TwiSet.RI3 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS4_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI4 == 0)
                return;
            if (TwiSet.RI4 == 1)
                TwiSet.RI4 = 2;
            else
                TwiSet.RI4 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS5_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI5 == 0)
                return;
            if (TwiSet.RI5 == 1)
                TwiSet.RI5 = 2;
            else
                TwiSet.RI5 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS6_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI6 == 0)
                return;
            if (TwiSet.RI6 == 1)
                TwiSet.RI6 = 2;
            else
                TwiSet.RI6 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS7_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI7 == 0)
                return;
            if (TwiSet.RI7 == 1)
                TwiSet.RI7 = 2;
            else
                TwiSet.RI7 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS8_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI8 == 0)
                return;
            if (TwiSet.RI8 == 1)
                TwiSet.RI8 = 2;
            else
                TwiSet.RI8 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS9_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI9 == 0)
                return;

            if (TwiSet.RI9 == 1)
                TwiSet.RI9 = 2;
            else
                TwiSet.RI9 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        private void lTS10_Click(object sender, EventArgs e)
        {
            if (TwiSet.RI10 == 0)
                return;

            if (TwiSet.RI10 == 1)
                TwiSet.RI10 = 2;
            else
                TwiSet.RI10 = 1;

            bindTwiSet.ResetCurrentItem();
        }

        #endregion

        /// <summary>
        /// After the period length changes, the view returns to the first period so
        /// _currentPeriodList points into the current table.
        /// </summary>
        private void numPeriod_ValueChanged(object sender, EventArgs e)
        {
            _table.Period = (int)numPeriod.Value;
            CurrentPeriod = 0;
        }

        /// <summary>
        /// A mode change also returns to the first period for the same reason.
        /// </summary>
        private void cbPeriodMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            _table.Mode = cbPeriodMode.SelectedIndex;
            CurrentPeriod = 0;
        }

        private void bPrevPeriod_Click(object sender, EventArgs e)
        {
            //Вернуться к предыдущему периоду
            CurrentPeriod--;
        }

        private void bNextPeriod_Click(object sender, EventArgs e)
        {
            //перейти к следующему периоду
            CurrentPeriod++;
        }

        private void bPrevMonth_Click(object sender, EventArgs e)
        {
            //Вернуться к предыдущему месяцу
            var cm = _currentPeriodList.From;
            // January has no previous month. Otherwise the first period starting in the previous
            // month is shown. An index outside the table is dropped by the CurrentPeriod setter.
            if (cm.Month == 1) return;
            CurrentPeriod = _table.FindIndex(p => p.From.Month == cm.Month - 1);
        }

        private void bNextMonth_Click(object sender, EventArgs e)
        {
            //перейти к следующему месяцу
            var cm = _currentPeriodList.From;
            if (cm.Month == 12) return;
            // December has no next month. From a period starting 14 March, this jumps to the first
            // period whose From is in April.
            CurrentPeriod = _table.FindIndex(p => p.From.Month == cm.Month + 1);
        }

        private void dgvPoints_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 holds the time and is edited, not toggled.
            if (dgvPoints.CurrentRow == null || e.ColumnIndex < 1) return;
            int index = e.ColumnIndex;
            var cp = dgvPoints.CurrentRow.DataBoundItem as PatternPoint;
            cp.Register.Register[index - 1] = !cp.Register.Register[index - 1];
        }

        private void bAddPoint_Click(object sender, EventArgs e)
        {
            // A period may hold at most MaxSwitch points; further adds are ignored.
            if ((int)_currentPeriodList.Count >= _lcv.Lighting.MaxSwitch)
                return;
            // A new point starts at 00:00 with ten cleared bits, one per possible grid line
            // column.
            _currentPeriodList.Add(new PatternPoint(new TimeSpan(), new BitArray(10)));
            // ResetBindings(false) makes the grid re-read the list after it changes in place.
            bindPeriod.ResetBindings(false);
        }

        private void bRemovePoint_Click(object sender, EventArgs e)
        {
            if (dgvPoints.CurrentRow == null) return;
            // Removes the point behind the selected row; with no current row nothing happens.
            _currentPeriodList.Remove(dgvPoints.CurrentRow.DataBoundItem as PatternPoint);
            bindPeriod.ResetBindings(false);
        }

        private void dgvPoints_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only the time column gets the picker; other columns keep the grid's own behaviour.
            if (dgvPoints.CurrentCell == null || dgvPoints.CurrentCell.ColumnIndex > 0) return;
            // The cell value must be a TimeSpan; the picker starts at that hour and minute on a
            // fixed date.
            TimeSpan ts = (TimeSpan)dgvPoints.CurrentCell.Value;
            var cntrl = new DateTimePicker()
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "HH:mm",
                ShowUpDown = true,
                AutoSize = false,
                Dock = DockStyle.Fill,
                Value = new DateTime(1980, 1, 1, ts.Hours, ts.Minutes, 0)
            };
            // Under Mono the grid has no editing panel and the editing control sits on the grid
            // itself, so the picker is hosted in the editing control, as ParametersDataGridView does.
            var hst = Type.GetType("Mono.Runtime") == null ? e.Control.Parent : e.Control;
            // Clearing the host leaves the picker as its only child, filling the host's area.
            hst.Controls.Clear();
            cntrl.Bounds = hst.Bounds;
            hst.Controls.Add(cntrl);
            // A new picker is made each time an edit starts, and the Clear above drops the
            // previous one.
            cntrl.ValueChanged += cntrl_ValueChanged;
            // The row's PatternPoint is kept in Tag so cntrl_ValueChanged can write to it without
            // looking up the current row.
            cntrl.Tag = dgvPoints.CurrentRow.DataBoundItem;
            // Focused after the grid's editing control, so the picker takes the keys.
            BeginInvoke(new Action(() => cntrl.Focus()));
        }

        /// <summary>
        /// Each change of the picker is stored in the point at once, not when the edit ends.
        /// </summary>
        private void cntrl_ValueChanged(object sender, EventArgs e)
        {
            var dtp = (sender as DateTimePicker);
            (dtp.Tag as PatternPoint).Time = new TimeSpan(dtp.Value.Hour, dtp.Value.Minute, dtp.Value.Second);
            // Mono's grid writes its own editor's text back to the point when the edit ends, so
            // that text carries the picked time too.
            if (dgvPoints.EditingControl != null) dgvPoints.EditingControl.Text = dtp.Value.ToString("HH:mm");
        }

        private void dgvPoints_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Points are re-sorted by time after each edit. For example, 23:00 then 06:00 becomes
            // 06:00 then 23:00. The grid is rebound after it has moved to the next cell: Mono's
            // grid fails when its list is reset while the current cell moves.
            _currentPeriodList.Sort((p1, p2) => p1.Time.CompareTo(p2.Time));
            BeginInvoke(new Action(() => bindPeriod.ResetBindings(false)));
        }

        private void cbTwiRiseLabel_CheckedChanged(object sender, EventArgs e)
        {
            // An unchecked event also has its combo, shift picker and line panel disabled,
            // matching FillDay, which skips unchecked events.
            dateShiftTwiRise.Enabled = panel1.Enabled = cbTwiRise.Enabled = cbTwiRiseLabel.Checked;
        }

        private void cbRiseLabel_CheckedChanged(object sender, EventArgs e)
        {
            // Same enabling rule for the sunrise controls.
            dateShiftRise.Enabled = panel2.Enabled = cbRise.Enabled = cbRiseLabel.Checked;
        }

        private void cbSetLabel_CheckedChanged(object sender, EventArgs e)
        {
            // Same enabling rule for the sunset controls.
            dateShiftSet.Enabled = panel3.Enabled = cbSet.Enabled = cbSetLabel.Checked;
        }

        private void cbTwiSetLabel_CheckedChanged(object sender, EventArgs e)
        {
            // Same enabling rule for the evening twilight controls.
            dateShiftTwiSet.Enabled = panel4.Enabled = cbTwiSet.Enabled = cbTwiSetLabel.Checked;
        }
    }
}
