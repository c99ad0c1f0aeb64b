// Stand-in for the Aga.Controls TreeViewAdv library, which no package registry serves.
// Node and TreeModel hold the data that TreeViewAdv shows (LightingControlView builds months,
// days and switching points from them). Node.Nodes keeps each child's Parent and Index right.
// The top-level nodes of a TreeModel hang under a hidden root Node (TreeModel.Root), so their
// Parent is that root and their Index is their place in TreeModel.Nodes.
using System;
using System.Collections.ObjectModel;

namespace Aga.Controls.Tree
{
    public class Node
    {
        private string _text;

        public Node() : this(string.Empty) { }

        public Node(string text)
        {
            _text = text;
            Nodes = new NodeCollection(this);
        }

        public virtual string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public object Tag { get; set; }

        /// <summary>The node whose Nodes hold this one, or null when it is in none.</summary>
        public Node Parent { get; private set; }

        public Collection<Node> Nodes { get; private set; }

        /// <summary>Position in the parent's Nodes, or -1 without a parent.</summary>
        public int Index
        {
            get { return Parent == null ? -1 : Parent.Nodes.IndexOf(this); }
        }

        public virtual bool IsLeaf
        {
            get { return Nodes.Count == 0; }
        }

        public override string ToString()
        {
            return _text ?? string.Empty;
        }

        /// <summary>Children list that sets Parent on insert and clears it on removal. A node
        /// inserted while it sits in another list is taken out of that list first.</summary>
        private sealed class NodeCollection : Collection<Node>
        {
            private readonly Node _owner;

            public NodeCollection(Node owner) { _owner = owner; }

            protected override void InsertItem(int index, Node item)
            {
                if (item == null)
                    throw new ArgumentNullException(nameof(item));
                if (item.Parent != null)
                    item.Parent.Nodes.Remove(item);
                base.InsertItem(Math.Min(index, Count), item);
                item.Parent = _owner;
            }

            protected override void SetItem(int index, Node item)
            {
                RemoveItem(index);
                InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                Node n = this[index];
                base.RemoveItem(index);
                n.Parent = null;
            }

            protected override void ClearItems()
            {
                foreach (Node n in this)
                    n.Parent = null;
                base.ClearItems();
            }
        }
    }

    public class TreeModel
    {
        public TreeModel()
        {
            Root = new Node();
        }

        /// <summary>Hidden root; its Nodes are the top-level nodes.</summary>
        public Node Root { get; private set; }

        public Collection<Node> Nodes
        {
            get { return Root.Nodes; }
        }
    }
}
