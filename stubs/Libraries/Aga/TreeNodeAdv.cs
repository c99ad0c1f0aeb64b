// Stand-in for the Aga.Controls TreeViewAdv library, which no package registry serves.
// TreeNodeAdv is the view's node for one model Node (kept in Tag). TreeViewAdv rebuilds Parent,
// Children and Level from the model; the same TreeNodeAdv is kept for the same model Node, so
// IsExpanded and the selection survive a rebuild. Root has Level 0, top-level rows Level 1.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Aga.Controls.Tree
{
    public class TreeNodeAdv
    {
        internal readonly List<TreeNodeAdv> ChildList = new List<TreeNodeAdv>();
        private bool _expanded;

        internal TreeNodeAdv(TreeViewAdv tree, object tag)
        {
            Tree = tree;
            Tag = tag;
            Children = new ReadOnlyCollection<TreeNodeAdv>(ChildList);
        }

        public TreeViewAdv Tree { get; private set; }

        /// <summary>The model Node shown by this row (the hidden model root for Root).</summary>
        public object Tag { get; internal set; }

        public TreeNodeAdv Parent { get; internal set; }

        public ReadOnlyCollection<TreeNodeAdv> Children { get; private set; }

        public int Level { get; internal set; }

        public int Index
        {
            get { return Parent == null ? -1 : Parent.ChildList.IndexOf(this); }
        }

        public bool IsLeaf
        {
            get { return ChildList.Count == 0; }
        }

        public bool IsExpanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value)
                    return;
                _expanded = value;
                Tree.OnExpandedChanged(this);
            }
        }

        public bool IsSelected
        {
            get { return Tree.SelectedNodes.Contains(this); }
        }

        /// <summary>Sets the state without asking the view to relist its rows.</summary>
        internal void IsExpandedNoEvent(bool value) { _expanded = value; }

        public void Expand() { IsExpanded = true; }
        public void Collapse() { IsExpanded = false; }

        public override string ToString()
        {
            return Tag == null ? string.Empty : Tag.ToString();
        }
    }
}
