using System;
using System.Collections.Generic;
using System.Linq;
namespace DevicesConfig
{
    public class InputCommand
    {
        /// <summary>
        /// Running creation counter handed out as each element's idx; it also becomes the new array
        /// size in CloseElement.
        /// </summary>
        private int count;
        private CommandElement[] Elements;
        /// <summary>
        /// Stack of groups still being built, with the innermost at index 0.
        /// </summary>
        private CommandElement[] OpenElements;
        private DateTime _sendTime;

        public Int32 Length
        {
            get
            {
                return Elements.Length;
            }
        }

        public DateTime SendTime
        {
            get { return _sendTime; }
            // Drops the millisecond part and rounds up one second, e.g. 10:15:30.250 is stored as
            // 10:15:31.
            set { _sendTime = value.AddMilliseconds(-value.Millisecond).AddSeconds(1); }
        }

        public InputCommand()
        {
            Elements = new CommandElement[0];
            OpenElements = new CommandElement[0];
            count = 0;
        }

        /// <summary>
        /// Arrays are rebuilt at each add, so elements keep their append order. The new element's
        /// position is Elements.Length - 1, which is registered in every open group's Contains.
        /// </summary>
        public void AddElement(String Id, byte[] B)
        {
            CommandElement[] tmp;
            int i;
            tmp = new CommandElement[Elements.Length + 1];
            Elements.CopyTo(tmp, 0);
            tmp[tmp.Length-1] = new CommandElement(Id, count++);
            for (i = 0; i < B.Length; i++)
                tmp[tmp.Length - 1].AddByteToElement(B[i]);
            Elements = tmp;
            for (i = 0; i < OpenElements.Length; i++)
                OpenElements[i].Contains = OpenElements[i].Contains.Concat(new int[] { Elements.Length - 1 }).ToArray();
        }
        public void AddElement(String Id, Byte B)
        {
            CommandElement[] tmp;
            int i;
            tmp = new CommandElement[Elements.Length + 1];
            Elements.CopyTo(tmp, 0);
            tmp[tmp.Length - 1] = new CommandElement(Id, count++);
            tmp[tmp.Length - 1].AddByteToElement(B);
            Elements = tmp;
            for (i = 0; i < OpenElements.Length; i++)
                OpenElements[i].Contains = OpenElements[i].Contains.Concat(new int[] { Elements.Length-1 }).ToArray();
        }
        /// <summary>
        /// Pushes by shifting existing open groups one slot right. The new group starts with idx 0
        /// and no Id until SetId or CloseElement assigns them.
        /// </summary>
        public CommandElement OpenElement()
        {
            CommandElement[] tmp;
            tmp = new CommandElement[OpenElements.Length + 1];
            OpenElements.CopyTo(tmp, 1);
            tmp[0] = new CommandElement(0);
            OpenElements = tmp;
            return OpenElements[0];
        }
        /// <summary>
        /// Taking idx here, before children are added, puts the group ahead of those children when
        /// it is closed.
        /// </summary>
        public void SetId(String Id)
        {
            OpenElements[0].Id = Id;
            OpenElements[0].idx = count++;
        }
        /// <summary>
        /// Pops the innermost group, returning the new innermost one or null when none remain. Len
        /// and summand are applied only if the group has no Id yet.
        /// </summary>
        public CommandElement CloseElement(String Id, int Len, int summand = 0)
        {
            if (OpenElements.Length == 0)
                return null;
            if (String.IsNullOrEmpty(OpenElements[0].Id))
            {
                OpenElements[0].Id = Id;
                OpenElements[0].Length = Len;
                OpenElements[0].Summand = summand;
                OpenElements[0].idx = count++;
            }
            int CloseId;
            CommandElement[] tmp;
            // Rebuilds Elements with count slots, placing the closed group at its idx and shifting
            // later elements up one slot.
            tmp = new CommandElement[count];
            int i;
            for (i = 0; i < OpenElements[0].idx && i < Elements.Length; i++)
                tmp[i] = Elements[i];
            tmp[OpenElements[0].idx] = OpenElements[0];
            CloseId = OpenElements[0].idx;
            for (i = OpenElements[0].idx + 1; i < tmp.Length; i++)
                tmp[i] = Elements[i - 1];
            Elements = tmp;
            CommandElement[] remainingOpen;
            remainingOpen = new CommandElement[OpenElements.Length - 1];
            for (i = 1; i < OpenElements.Length; i++)
                remainingOpen[i - 1] = OpenElements[i];
            OpenElements = remainingOpen;
            for (i = 0; i < OpenElements.Length; i++)
                OpenElements[i].Contains = OpenElements[i].Contains.Concat(new int[] { CloseId }).OrderBy(k => k).ToArray();
            if (OpenElements.Length == 0)
                return null;
            return OpenElements[0];
        }

        public void AddByteToElement(int index, byte B)
        {
            if (Elements.Length <= index) return;
            Elements[index].AddByteToElement(B);
        }
        /// <summary>
        /// Appends to any existing bytes instead of replacing them, and records B.Length as the
        /// element's Length.
        /// </summary>
        public void AddByteToElement(int index, byte[] B)
        {
            if (Elements.Length <= index) return;
            CommandElement tmp = Elements[index];
            tmp.Length = B.Length;
            for (int i = 0; i < B.Length; i++)
                tmp.AddByteToElement(B[i]);
        }
        /// <summary>
        /// Writes Val into exactly Length bytes, low byte first, and replaces the content. For
        /// example, Val 0x1234 with Length 3 gives {0x34, 0x12, 0x00}. Higher bytes are cut off,
        /// and Length 0 keeps just the low byte.
        /// </summary>
        public void AddBytesToElement(int index, long Val) // little endian
        {
            if (Elements.Length <= index) return;
            CommandElement tmp = Elements[index];
            if (tmp.Length == 0)
            {
                tmp.Element = new byte[] { (byte)Val };
                return;
            }
            byte[] B = new byte[tmp.Length];
            for (int i = 0; i < tmp.Length; i++)
                B[i] = (byte)(Val >> (i * 8));
            tmp.Element = B;
        }
        public void AddByteToOpenEl(byte B)
        {
            if (OpenElements.Length==0) return;
            OpenElements[0].AddByteToElement(B);
        }
        public void AddByteToOpenEl(byte[] B)
        {
            if (OpenElements.Length == 0) return;
            CommandElement tmp = OpenElements[0];
            for(int i = 0; i < B.Length; i++)
                tmp.AddByteToElement(B[i]);
        }
        /// <summary>
        /// Case-insensitive, first match wins. An unknown id yields an empty array rather than
        /// null.
        /// </summary>
        public Byte[] ValElelementById(String Id)
        {
            Byte[] Ret = new Byte[0];
            int i;
            for (i = 0; i < Elements.Length; i++)
            {
                if (Elements[i].Id.ToUpper() == Id.ToUpper())
                {
                    Ret = Elements[i].Element;
                    break;
                }
            }
            return Ret;
        }
        /// <summary>
        /// Out-of-range positions return an empty array instead of throwing.
        /// </summary>
        public Byte[] ValElelementByIndex(int i)
        {
            Byte[] Ret = new Byte[0];

            if (i >= 0 && i < Elements.Length)
            {
                Ret = Elements[i].Element;
            }
            return Ret;
        }
        public string IdByIndex(int i)
        {
            string Ret = "";

            if (i >= 0 && i < Elements.Length)
            {
                Ret = Elements[i].Id;
            }
            return Ret;
        }
        public void ClearByIndex(int i)
        {
            if (i >= 0 && i < Elements.Length)
            {
                Elements[i].Element = new Byte[0];
            }
        }
        /// <summary>
        /// Later elements move down one position, and Contains lists are left as they were.
        /// </summary>
        public void RemoveByIndex(int i)
        {
            if (i >= 0 && i < Elements.Length)
            {
                Elements = Elements.Where((el, ind) => ind != i).ToArray();
            }
        }

        /// <summary>
        /// Concatenates member bytes in Contains order; an empty array is returned when no group is
        /// open.
        /// </summary>
        public Byte[] ValContainsOpenElement()
        {
            Byte[] Ret = new Byte[0];
            if (OpenElements.Length == 0) return Ret;
            CommandElement tmp = OpenElements[0];
            for (int i=0;i<tmp.Contains.Length;i++)
                Ret = Ret.Concat(Elements[tmp.Contains[i]].Element).ToArray();
            return Ret;
        }
        /// <summary>
        /// Unlike the id-based variant, this indexes Elements directly, so a bad index throws.
        /// </summary>
        public Byte[] ValContainsElement(int index)
        {
            CommandElement tmp = Elements[index];
            Byte[] Ret = new Byte[0];
            for (int i = 0; i < tmp.Contains.Length; i++)
                Ret = Ret.Concat(Elements[tmp.Contains[i]].Element).ToArray();
            return Ret;
        }
        public Byte[] ValContainsElementById(String Id)
        {
            CommandElement tmp = null;
            Byte[] Ret;
            int i;
            for (i = 0; i < Elements.Length; i++)
            {
                if (Elements[i].Id.ToUpper() == Id.ToUpper())
                {
                    tmp = Elements[i];
                    break;
                }
            }
            Ret = new Byte[0];
            if (tmp != null)
                for (i = 0; i < tmp.Contains.Length; i++)
                    Ret = Ret.Concat(Elements[tmp.Contains[i]].Element).ToArray();
            return Ret;
        }
        /// <summary>
        /// Ids containing "{" also match by case-insensitive prefix. For example, stored "LEN{2}"
        /// is found by "len". The first element in array order that matches is returned, or null if
        /// none does.
        /// </summary>
        public CommandElement FindElementById(String Id)
        {
            CommandElement tmp = null;
            for (int i = 0; i < Elements.Length; i++)
            {
                if ((Elements[i].Id.Contains("{") && Elements[i].Id.ToUpper().StartsWith(Id.ToUpper())) || Elements[i].Id.ToUpper() == Id.ToUpper())
                {
                    tmp = Elements[i];
                    break;
                }
            }
            return tmp;
        }

        internal CommandElement FindElementByIndex(int index)
        {
            return Elements[index];
        }

        /// <summary>
        /// Among elements with this id whose Contains includes idx, chooses the one whose array
        /// position is closest to idx.
        /// </summary>
        internal CommandElement FindNearestElement(string ID, int idx)
        {
            int k = -1;
            for (int i = 0; i < Elements.Length; i++)
            {
                if (Elements[i].Id.ToUpper() == ID.ToUpper() && Elements[i].Contains.Contains(idx))
                {
                    // k at -1 means nothing qualified yet, so the first qualifying element always
                    // wins this comparison.
                    if (k == -1 || Math.Abs(idx - k) > Math.Abs(idx - i))
                    {
                        k = i;
                    }
                }
            }
            if (k > -1)
                return FindElementByIndex(k);
            else
                return null;
        }

        /// <summary>
        /// One command field: its bytes, an optional declared Length and Summand, and, for groups,
        /// the Elements positions of its members.
        /// </summary>
        public class CommandElement
        {
            string _id;
            public int Length = 0;
            public int Summand = 0;
            public int[] Contains = new int[0];
            public int idx = 0;
            public String Text;

            public String Id { get { return _id; } set { _id = value; } }

            public byte[] Element { get; set; }

            public CommandElement(String Id, int idx)
            {
                this.Id = Id;
                Element = new Byte[0];
                this.idx = idx;
            }

            /// <summary>
            /// Used for groups opened before their id is known.
            /// </summary>
            public CommandElement(int idx)
            {
                Element = new Byte[0];
                Contains = new int[0];
                this.idx = idx;
            }
            /// <summary>
            /// Grows the array by one on each call, so appending n bytes copies the buffer n times.
            /// </summary>
            public void AddByteToElement(Byte B)
            {
                Byte[] tmp;
                tmp = new Byte[Element.Length + 1];
                Element.CopyTo(tmp, 0);
                tmp[tmp.Length - 1] = B;
                Element = tmp;
            }
        }
    }
}
