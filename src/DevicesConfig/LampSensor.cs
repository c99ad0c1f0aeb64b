/*
 * Builds a Windows Forms editor for a table that maps combinations of up to eight sensor bits to
 * packed brightness levels of up to eight lamps. Clickable Lamp and Sensor controls cycle through
 * small sets of states, an LSstate panel lays out one row of them, and LScontainer stacks such
 * rows under a header of numbered labels. SetMasks has to run first: it fixes which sensors and
 * lamps exist and the counts every new row is built with, and GetTable and SetTable read the same
 * masks. GetTable expands every row into a 256-entry table, and SetTable rebuilds rows from such a
 * table by grouping entries with equal lamp values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.PowerPacks;
using WFDrawingColor = System.Drawing.Color;
using WFLabel = System.Windows.Forms.Label;
using WFBorderStyle = System.Windows.Forms.BorderStyle;
using WFPoint = System.Drawing.Point;
using WFFont = System.Drawing.Font;
using WFPanel = System.Windows.Forms.Panel;
using WFSize = System.Drawing.Size;


namespace DevicesConfig
{
    /// <summary>
    /// Outer holder for the nested controls; of these, only LScontainer is reachable from outside.
    /// </summary>
    class LampSensor
    {
        /// <summary>
        /// A round clickable lamp whose fill colour shows a brightness of 0 to 3.
        /// </summary>
        private class Lamp : OvalShape
        {

            private const byte MaxBright = 3;
            private byte _bright;
            public byte Bright
            {
                get { return _bright; }
                // Every assignment goes through here, so the colour and the stored value always
                // agree after normalisation.
                set
                {
                    // In easy mode a lamp is only off or fully bright: any nonzero request, such
                    // as 1 or 2, becomes 3.
                    if (EasyMode && value > 0)
                        value = 3;
                    this.FillColor = CheckBright(ref value);
                    _bright = value;
                }
            }

            /// <summary>
            /// Maps brightness to a colour and, through ref, turns any value above 3 into 0, so
            /// Bright++ from 3 wraps to 0 instead of reaching 4.
            /// </summary>
            private WFDrawingColor CheckBright(ref byte value)
            {
                if (value > MaxBright)
                    value = 0;

                switch (value)
                {
                    case 1: return WFDrawingColor.Yellow;
                    case 2: return WFDrawingColor.Orange;
                    case 3: return WFDrawingColor.Red;
                    default: return WFDrawingColor.WhiteSmoke;
                }
            }
            /// <summary>
            /// Set once in the constructor from the row's compacted easy-lamp mask.
            /// </summary>
            private bool EasyMode;

            public Lamp(bool IsEasyMode)
            {
                EasyMode = IsEasyMode;
                this.FillStyle = FillStyle.Solid;
                this.SelectionColor = WFDrawingColor.Transparent;
                this.Size = new WFSize(24, 24);
                // Runs the setter so the initial WhiteSmoke fill is applied.
                Bright = 0;
            }

            /// <summary>
            /// Easy mode toggles between 0 and 3; otherwise the value steps 0, 1, 2, 3, then wraps
            /// to 0 through CheckBright.
            /// </summary>
            private void UpBright()
            {
                if(EasyMode)
                    switch (Bright)
                    {
                        case 0: Bright = 3; break;
                        case 3: 
                        default: Bright = 0; break;
                    }
                else
                    Bright++;
            }

            /// <summary>
            /// Each Click and each DoubleClick event advances the brightness by one step before the
            /// base handlers run.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                UpBright();
                base.OnClick(e);
            }
            protected override void OnDoubleClick(EventArgs e)
            {
                UpBright();
                base.OnDoubleClick(e);
            }
        }

        /// <summary>
        /// A small bordered label that shows a sensor condition: 0 as empty text, 1 as "V", 2 as
        /// "X".
        /// </summary>
        private class Sensor : WFLabel
        {

            private const byte MaxStatus = 2;
            private byte _status;
            public byte Status
            {
                get { return _status; }
                set
                {
                    // CheckStatus maps any value above 2 to 0, so Status++ cycles 0, 1, 2, 0.
                    this.Text = CheckStatus(ref value);
                    _status = value;
                }
            }
            private string CheckStatus(ref byte value)
            {
                if (value > MaxStatus)
                    value = 0;

                switch (value)
                {
                    case 1: return "V";
                    case 2: return "X";
                    default: return "";
                }
            }
            /// <summary>
            /// Width 20 matches the header number labels in SetMasks, which keeps columns aligned.
            /// </summary>
            public Sensor()
            {
                BorderStyle = WFBorderStyle.FixedSingle;
                this.Font = new WFFont("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
                TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.Size = new WFSize(20, 24);
            }
            protected override void OnClick(EventArgs e)
            {
                Status++;
                base.OnClick(e);
            }
            protected override void OnDoubleClick(EventArgs e)
            {
                Status++;
                base.OnDoubleClick(e);
            }

        }

        /// <summary>
        /// One table row: a strip of sensors followed by a strip of lamps, all inside a
        /// 33-pixel-high panel.
        /// </summary>
        private class LSstate : WFPanel
        {
            private Lamp[] Lamps;
            private Sensor[] Sensors;
            /// <summary>
            /// Sensors are laid out first from x 4, each 20 wide plus a 4 gap, then a 16 gap, then
            /// lamps 24 wide plus a 4 gap; this matches the header geometry built in SetMasks.
            /// EasyLampMask is read by lamp position 0..LampCount-1, so it must already be
            /// compacted.
            /// </summary>
            public LSstate(byte LampCount, BitArray EasyLampMask, byte SensorCount)
            {
                this.Height = 33;
                // Lamps are shapes rather than controls, so they need a ShapeContainer to be drawn
                // and clicked.
                ShapeContainer LampsContainer = new ShapeContainer();
                LampsContainer.TabStop = false;
                this.Controls.Add(LampsContainer);
                int NextX = 4;
                int NextY = 4;

                Sensors = new Sensor[SensorCount];
                for (byte i = 0; i < Sensors.Length; i++)
                {
                    Sensor s = new Sensor();
                    Sensors[i] = s;

                    s.Location = new WFPoint(NextX, NextY);
                    NextX += s.Width + 4;
                    this.Controls.Add(s);

                    // Clicks on child controls are forwarded so that clicking anywhere in the row
                    // selects it.
                    s.Click += LS_Click;
                }
                NextX += 16;
                Lamps = new Lamp[LampCount];
                for (byte i = 0; i < Lamps.Length; i++)
                {
                    Lamp l = new Lamp(EasyLampMask[i]);
                    Lamps[i] = l;

                    l.Location = new WFPoint(NextX, NextY);
                    NextX += l.Width + 4;
                    LampsContainer.Shapes.Add(l);

                    l.Click += LS_Click;
                }
                // The final NextX already includes the trailing gap after the last item.
                this.Width = NextX + 1;
            }


            /// <summary>
            /// Raises the row's own Click, so LScontainer.state_Click receives the row itself as
            /// sender.
            /// </summary>
            private void LS_Click(object sender, EventArgs e)
            {
                this.OnClick(e);
            }
            /// <summary>
            /// Index j of SensorState is the j-th present sensor, left to right. Arrays longer than
            /// the row are rejected without changing anything; values pass through the setters, so
            /// out-of-range ones become 0.
            /// </summary>
            public void SetState(byte[] LampState, byte[] SensorState)
            {
                if (LampState.Length > Lamps.Length || SensorState.Length > Sensors.Length)
                    return;
                for (int i = 0; i < Lamps.Length; i++)
                    Lamps[i].Bright = LampState[i];
                for (int i = 0; i < Sensors.Length; i++)
                    Sensors[i].Status = SensorState[i];
            }

            /// <summary>
            /// Returns newly allocated arrays in the same positional order SetState uses.
            /// </summary>
            public void GetState(out byte[] LampState, out byte[] SensorState)
            {
                LampState = new byte[Lamps.Length];
                for (int i = 0; i < Lamps.Length; i++)
                    LampState[i] = Lamps[i].Bright;

                SensorState = new byte[Sensors.Length];
                for (int i = 0; i < Sensors.Length; i++)
                    SensorState[i] = Sensors[i].Status;

            }
        }
        /// <summary>
        /// The public editor: a header panel plus a vertical list of rows, one of which can be
        /// selected.
        /// </summary>
        public class LScontainer : WFPanel
        {
            private LSstate SelectedState;
            /// <summary>
            /// LampMask and SensorMask are 8-bit BitArrays in which bit i means lamp or sensor i
            /// exists.
            /// </summary>
            private BitArray LampMask;
            private BitArray SensorMask;
            /// <summary>
            /// After SetMasks, positions 0..LampCount-1 hold the easy flags of the present lamps in
            /// order.
            /// </summary>
            private BitArray EasyLampMask;
            /// <summary>
            /// LampCount and SensorCount are the numbers of set bits in the masks and fix the size
            /// of every new row.
            /// </summary>
            private byte LampCount;
            private byte SensorCount;
            private List<LSstate> States = new List<LSstate>();
            private WFPanel pNames;
            /// <summary>
            /// 256 entries indexed by a sensor bit pattern; each holds lamp brightnesses packed two
            /// bits per lamp position.
            /// </summary>
            private ushort[] StateTable;
            /// <summary>
            /// Width of the header, which also equals the width of a row built with the current
            /// masks.
            /// </summary>
            public int GetCurWidth
            {
                get { return pNames.Width; }
            }
            public LScontainer()
            {
                pNames = new WFPanel();
                pNames.Location = new WFPoint(0 + 10, 0);
                pNames.Height = 33;
                this.Controls.Add(pNames);
            }
            /// <summary>
            /// Moves the single-border highlight from the previous selection to the clicked row;
            /// clicking the already selected row does nothing.
            /// </summary>
            private void state_Click(object sender, EventArgs e)
            {
                if (SelectedState == sender)
                    return;
                if (SelectedState != null)
                    SelectedState.BorderStyle = WFBorderStyle.None;
                SelectedState = sender as LSstate;
                SelectedState.BorderStyle = WFBorderStyle.FixedSingle;
            }

            /// <summary>
            /// Each byte is a bit mask, bit i meaning item i+1. The method rebuilds only the header
            /// and the counts; rows added earlier keep the sizes they were built with.
            /// </summary>
            public void SetMasks(byte Lamps, byte EasyLamps, byte Sensors)
            {
                EasyLampMask = new BitArray(new byte[] { EasyLamps });
                pNames.Controls.Clear();
                int NextX = 4;
                // Number labels sit 12 pixels down, under the heading labels at y 0.
                int NextY = 12;
                WFLabel btext = new WFLabel();
                btext.AutoSize = true;
                btext.Location = new WFPoint(NextX, 0);
                btext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                btext.Text = "Датчики";
                
                pNames.Controls.Add(btext);
                SensorCount = 0;
                SensorMask = new BitArray(new byte[] { Sensors });
                // One number label per present sensor, 20 wide with a 4 gap, matching the Sensor
                // layout in LSstate.
                for (int i = 0; i < SensorMask.Length; i++)
                {
                    if (SensorMask[i])
                    {
                        SensorCount++;

                        WFLabel bn = new WFLabel();
                        bn.AutoSize = false;
                        bn.Width = 20;
                        bn.Location = new WFPoint(NextX, NextY);
                        bn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        bn.Text = (i + 1).ToString();
                        pNames.Controls.Add(bn);

                        NextX += bn.Width + 4;
                    }
                }
                NextX += 16;

                // The second heading starts after the first heading or at the lamp column,
                // whichever is further right.
                int KeysLeftX = btext.Location.X + btext.Width + 2;
                if (KeysLeftX < NextX)
                    KeysLeftX = NextX;

                btext = new WFLabel();
                btext.AutoSize = true;
                btext.Location = new WFPoint(KeysLeftX, 0);
                btext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                btext.Text = "Ключи";
                pNames.Controls.Add(btext);
                LampCount = 0;
                LampMask = new BitArray(new byte[] { Lamps });
                for (int i = 0; i < LampMask.Length; i++)
                {
                    if (LampMask[i])
                    {
                        // Packs the easy flags down to lamp positions in place, which works
                        // because LampCount never exceeds i. Example: Lamps 0b101 and EasyLamps
                        // 0b100 give position 0 = bit 0 (false) and position 1 = bit 2 (true).
                        EasyLampMask[LampCount] = EasyLampMask[i];
                        LampCount++;

                        WFLabel bn = new WFLabel();
                        bn.AutoSize = false;
                        bn.Width = 24;
                        bn.Location = new WFPoint(NextX, NextY);
                        bn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        bn.Text = (i + 1).ToString();
                        pNames.Controls.Add(bn);

                        NextX += bn.Width + 4;
                    }
                }
                pNames.Width = NextX;
            }
            /// <summary>
            /// Appends a row at the header's x, 4 pixels below the last row or below the header.
            /// </summary>
            public void AddState()
            {
                int NextX = pNames.Location.X;
                int NextY;
                if (States.Count > 0)
                {
                    LSstate LastState = States.Last();
                    NextY = LastState.Location.Y + LastState.Height + 4;
                }
                else
                    NextY = pNames.Location.Y + pNames.Height + 4;
                LSstate State = new LSstate(LampCount, EasyLampMask, SensorCount);
                State.Location = new WFPoint(NextX, NextY);
                States.Add(State);
                this.Controls.Add(State);
                State.Click += state_Click;
            }

            /// <summary>
            /// Inserts a row at list position id, taking that row's location and pushing it and
            /// every later row down one row height plus 4; an id outside the list appends instead.
            /// </summary>
            private void AddStateAt(int id)
            {
                if (id < 0 || id >= States.Count)
                {
                    AddState();
                    return;
                }

                LSstate State = new LSstate(LampCount, EasyLampMask, SensorCount);
                State.Location = States[id].Location;
                for (int i = id; i < States.Count(); i++)
                {
                    States[i].Top += States[i].Height + 4;
                }

                States.Insert(id, State);
                this.Controls.Add(State);
                State.Click += state_Click;
            }

            /// <summary>
            /// Removes the selected row and moves every later row up by its height plus 4; with no
            /// selection nothing changes.
            /// </summary>
            public void RemoveSelectedState()
            {
                int id = States.FindIndex(st => st == SelectedState);
                if (id < 0)
                    return;
                for (int i = id + 1; i < States.Count; i++)
                {
                    States[i].Top -= SelectedState.Height + 4;
                }
                States.RemoveAt(id);
                this.Controls.Remove(SelectedState);
                SelectedState = null;
            }

            /// <summary>
            /// Writes value into every StateTable entry that a row's sensor pattern covers. Sensors
            /// holds one status per present sensor: 0 leaves the bit clear, 1 sets it, 2 means
            /// either. Example: mask 0b11 and Sensors {1, 2} set bit 0, then fork on bit 1 and
            /// write entries 1 and 3.
            /// </summary>
            private void GenerateTableState(byte TableID, byte[] Sensors, int SensorID, int SensorMaskID, ushort value)
            {
                if (SensorMaskID >= SensorMask.Length)
                {
                    StateTable[TableID] = value;
                    return;
                }

                for (int i = SensorMaskID; i < SensorMask.Length; i++)
                {
                    if (SensorMask[i])
                    {
                        switch (Sensors[SensorID])
                        {
                            // Every present sensor consumes one element of Sensors, keeping
                            // SensorID aligned with mask positions.
                            case 0: SensorID++; break;
                            case 1:
                                TableID += (byte)(1 << i);
                                SensorID++;
                                break;
                            // Forks with the bit clear and then set, each fork continuing from the
                            // next mask bit; this frame then carries on with the bit set, which
                            // reaches the same entries as the second fork.
                            case 2:
                                SensorID++;
                                GenerateTableState(TableID, Sensors, SensorID, i + 1, value);
                                TableID += (byte)(1 << i);
                                GenerateTableState(TableID, Sensors, SensorID, i + 1, value);
                                break;
                        }
                    }
                }
                // Reached after all mask bits have been walked, recording the pattern built in
                // this frame.
                StateTable[TableID] = value;
            }
            /// <summary>
            /// Rebuilds the table from scratch; rows are applied in list order, so a later row
            /// overwrites an earlier one on shared entries, and uncovered entries stay 0.
            /// </summary>
            public ushort[] GetTable()
            {
                StateTable = new ushort[256];
                foreach (var state in States)
                {
                    byte[] Lampstate;
                    byte[] Sensorstate;
                    state.GetState(out Lampstate, out Sensorstate);

                    ushort value = 0;
                    int k = 0;
                    for (int i = 0; i < LampMask.Length; i++)
                    {
                        if (LampMask[i])
                        {
                            // Brightness of lamp bit i occupies bits 2i and 2i+1. Example: lamps
                            // at bits 0 and 2 with brightness 3 and 1 give 3 + (1 << 4) = 19.
                            value += (ushort)(Lampstate[k] << (i * 2));
                            k++;
                        }
                    }

                    GenerateTableState(0, Sensorstate, 0, 0, value);

                }
                return StateTable;
            }

            /// <summary>
            /// Forces src to exactly 8 bits, changing the caller's array, and sums bit i times 2^i.
            /// </summary>
            private static byte BitArrayToByte(BitArray src)
            {
                src.Length = 8;
                byte Result = 0;
                byte i = 0;
                byte mul = 1;
                while (i < 8)
                {
                    Result += (byte)(src.Get(i) ? mul : 0);
                    i++;
                    mul *= 2;
                }
                return Result;
            }

            /// <summary>
            /// Pairs a table index, which is a sensor pattern, with the packed lamp value stored
            /// there.
            /// </summary>
            private struct TState
            {
                private int id;
                public int ID { get { return id; } }
                public ushort Value;

                public TState(int ID, ushort value)
                {
                    id = ID;
                    Value = value;
                }
            }
            /// <summary>
            /// Replaces all rows with ones rebuilt from the table, using the current masks.
            /// </summary>
            public void SetTable(ushort[] table)
            {
                StateTable = table;

                Clear();
                // Bits of sensors that do not exist; indices using any of them are skipped.
                byte Maskmaks = BitArrayToByte(new BitArray(SensorMask).Not());
                List<TState> list = new List<TState>();
                for (int i = 0; i < StateTable.Length; i++)
                {
                    // Entries equal to 0 produce no rows, so all-lamps-off combinations are not
                    // restored.
                    if ((i & Maskmaks) == 0 && StateTable[i] != 0)
                        list.Add(new TState(i, StateTable[i]));
                }
                // All sensor patterns sharing one lamp value are turned into rows together.
                foreach (var group in list.GroupBy(st => st.Value))
                {
                    byte[] LampState = new byte[LampCount];
                    {
                        byte i = 0;
                        byte j = 0;
                        while (i < LampMask.Length)
                        {
                            if (LampMask[i])
                            {
                                // Inverse of the packing in GetTable: two bits per present lamp,
                                // taken at position 2i.
                                LampState[j++] = (byte)((group.Key >> (i * 2)) & 3);
                            }
                            i++;
                        }
                    }
                    // A lone pattern becomes one row with each present sensor set to 1 or 0 from
                    // its bit.
                    if (group.Count() == 1)
                    {
                        TState state0 = group.ElementAt(0);

                        BitArray bsensors = new BitArray(new byte[] { (byte)state0.ID });

                        byte[] SensorState = new byte[SensorCount];
                        {
                            byte i = 0;
                            byte j = 0;
                            while (i < SensorMask.Length)
                            {
                                if (SensorMask[i])
                                {
                                    SensorState[j++] = (byte)(bsensors[i] ? 1 : 0);
                                }
                                i++;
                            }
                        }

                        AddState();
                        States.Last().SetState(LampState, SensorState);
                    }
                    else
                    {
                        // The first pattern is taken as main; the others are grouped by which of
                        // main's bits they also have set.
                        List<TState> grp = group.ToList();
                        List<List<int>> linking = new List<List<int>>();

                        int main = grp[0].ID;
                        grp.RemoveAt(0);

                        while (grp.Count > 0)
                        {
                            bool Linked = false;
                            int elmn = grp[0].ID;
                            grp.RemoveAt(0);
                            for (int i = 0; !Linked && i < linking.Count; i++)
                            {
                                if ((main & elmn) == (main & linking[i][0]))
                                {
                                    linking[i].Add(elmn);
                                    Linked = true;
                                }
                            }
                            if (!Linked)
                            {
                                List<int> l = new List<int>();
                                l.Add(elmn);
                                linking.Add(l);
                            }
                        }
                        // k marks where merged rows go: they are inserted ahead of the
                        // single-pattern rows that AddState appends for this value.
                        bool hsp = false;
                        int k = States.Count;
                        foreach (var sg in linking)
                        {
                            byte next = (byte)main;
                            byte and = (byte)main;
                            // next keeps bits set in main and every member; and collects bits set
                            // in any of them.
                            for (int i = 0; i < sg.Count; i++)
                            {
                                next &= (byte)sg[i];
                                and |= (byte)sg[i];
                            }

                            and -= next;
                            // After and -= next, which clears bits common to all, and holds the
                            // bits that vary; l counts them.
                            int l = 0;
                            for (byte i = 0; i < 8; i++)
                                if ((and & (1 << i)) > 0)
                                    l++;

                            // When main plus the members number 2^l, they are treated as every
                            // combination of the varying bits. Example: main 1 and member 3 give
                            // next 1 and varying bits 2, so l = 1 and 2 == 2^1.
                            if (sg.Count + 1 == Math.Pow(2, l))
                            {
                                BitArray s = new BitArray(new byte[] { and });
                                BitArray d = new BitArray(new byte[] { next });
                                byte[] SensorState = new byte[SensorCount];
                                {
                                    byte i = 0;
                                    byte j = 0;
                                    while (i < SensorMask.Length)
                                    {
                                        if (SensorMask[i])
                                        {
                                            // Common bits become 1 and varying bits become 2;
                                            // every other sensor stays 0.
                                            if (d[i])
                                                SensorState[j] = 1;
                                            else if (s[i])
                                                SensorState[j] = 2;
                                            j++;
                                        }

                                        i++;
                                    }
                                }

                                // With k equal to the row count this appends; otherwise it inserts
                                // ahead of rows added for this value.
                                AddStateAt(k);

                                States[k].SetState(LampState, SensorState);
                                k++;
                                hsp = true;
                            }
                            else
                                foreach (int elmn in sg)
                                {
                                    // A group that does not cover its combinations produces one
                                    // row per pattern.
                                    BitArray b = new BitArray(new byte[] { (byte)elmn });
                                    byte[] SensorState = new byte[SensorCount];
                                    {
                                        byte i = 0;
                                        byte j = 0;
                                        while (i < SensorMask.Length)
                                        {
                                            if (SensorMask[i])
                                            {
                                                SensorState[j++] = (byte)(b[i] ? 1 : 0);
                                            }
                                            i++;
                                        }
                                    }
                                    AddState();
                                    States.Last().SetState(LampState, SensorState);
                                }
                        }
                        // If no merged row included main, main gets a row of its own at position
                        // k.
                        if (!hsp)
                        {
                            BitArray mainBits = new BitArray(new byte[] { (byte)main });
                            byte[] SensorState = new byte[SensorCount];
                            {
                                byte i = 0;
                                byte j = 0;
                                while (i < SensorMask.Length)
                                {
                                    if (SensorMask[i])
                                    {
                                        SensorState[j++] = (byte)(mainBits[i] ? 1 : 0);
                                    }
                                    i++;
                                }
                            }
                            AddStateAt(k);

                            States[k].SetState(LampState, SensorState);
                        }
                    }
                }

            }

            /// <summary>
            /// Removes every row control and empties the list.
            /// </summary>
            private void Clear()
            {
                foreach (var state in States)
                {
                    this.Controls.Remove(state);
                }
                States.Clear();
            }
        }

    }
}
