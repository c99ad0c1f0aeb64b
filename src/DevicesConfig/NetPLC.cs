/*
 * Reads a device's records one at a time, builds a tree of them by parent ID under a root node for
 * the base serial number, and lets the user re-read, delete one record or clear all. The record
 * count comes from the constructor's data. FillTree runs once the form is shown and again on
 * refresh, sending one read command per record through WriteCommand and ReadAnswer and keeping
 * each 21-byte answer as its node's Tag. The delete and reformat handlers work only from those
 * Tags and from MainForm.DDreceive, without re-reading the device. The isHex flag, set from the
 * combo box, decides how serial numbers are written both when the tree is built and when it is
 * reformatted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevicesConfig
{
    partial class NetPLC : DeviceForm
    {
        private readonly int recordsCount;                  // Количество отображаемых записей на форме
        private const string NoError = "Команда выполнена";
        /// <summary>
        /// Error prefixes: the read loop appends the record index to them, while the delete
        /// handlers show them alone.
        /// </summary>
        private const string ErrNoAnsw = "Устройство не отвечает";
        private const string ErrNoRead = "Не удалось считать данные";
        private const string ErrNoData = "Получены некорректные данные";
        private bool isHex; // отображение устройства в Hex или Dec

        public NetPLC ( byte[] Data )
        {
            InitializeComponent();
            // Little-endian 16-bit count from bytes 2 and 3: Data[2]=0x2C and Data[3]=0x01 give 44
            // + 256 = 300 records.
            recordsCount = Data[2] + ( Data[3] << 8 );
            if (MainForm.DeviceSets.Protokol != ProtokolType.ПКУ)
                // Если это не ПКУ, то скрываем кнопки "Удалить", "Удалить все"
                bDelete.Visible = bAllDelete.Visible = false;
            // Setting the index raises SelectedIndexChanged, which returns at once because the
            // tree is still empty, so isHex stays false and the first build is decimal.
            cbVisio.SelectedIndex = 0;
        }

        private void NetPLC_Shown( object sender, EventArgs e )
        {
            // Building here rather than in the constructor lets the form appear before the
            // blocking reads start, so the progress bar is visible.
            FillTree();
        }

        //  Формируем команду чтения записей с ID
        private Byte[] GetCommand( int ID )
        {
            Byte[] data = new Byte[ 0 ];
            // Builds the read request for record ID, with the ID split into low then high byte (ID
            // 300 gives 0x2C, 0x01). Any protocol other than the two handled gets an empty array.
            if (MainForm.DeviceSets.Protokol == ProtokolType.ПКУ)
            {
                data = new Byte[] { 5, 0, 170, 32, 11, ( Byte ) ID, ( Byte ) ( ID >> 8 ) };
            }
            else if (MainForm.DeviceSets.Protokol == ProtokolType.Продавец)
            {
                data = new Byte[] { 5, 0, 0, 105, 0, ( Byte ) ID, ( Byte ) ( ID >> 8 ) };
                // The checksum from DeviceWork.CS1byte covers only these seven bytes; the
                // three-byte header is put in front afterwards, giving 11 bytes in all.
                data = data.Concat( new[] { DeviceWork.CS1byte( data ) } ).ToArray();
                data = new Byte[] { 0x96, 1, 0xCA }.Concat( data ).ToArray();
            }
            return data;
        }

        /* Формируем словарь вида:
         *  id над (ключ) - все id под (список)
         *  Используя словарь строим дерево
         */
        private void FillTree()
        {
            treeView.Nodes.Clear();

            // Устанавливаем ProgressBar
            progressBar.Value = 0;
            progressBar.Maximum = recordsCount;
            progressBar.Visible = true;
            treeView.Enabled = false;
            // The whole read runs on the UI thread; DoEvents lets the bar and the disabled tree
            // repaint between blocking device calls.
            Application.DoEvents();

            var nodes = new Dictionary<int, TreeNode>();                // Словарь для ID_Нода
            var IDes = new Dictionary<int, List<int>>();                // Словарь для [ParentID - [ChildsID]]
            var errCnt = 0;

            // Заносим в корневую ветку сериник базы
            if (!isHex)
                treeView.Nodes.Add( "База s/n: " + BitConverter.ToUInt32( MainForm.DDreceive, 0 ).ToString() );
            else
                treeView.Nodes.Add( "База s/n: " + DeviceWork.BytesToHexString( MainForm.DDreceive, ' ', true ) );
                
            for (int i = 0; i < recordsCount; i++)
            {
                byte[] data = new byte[ 0 ];
                string err = "";
                var isError = false;
                int ID, ParentID;

                // 3 попытки чтения записей
                for( int j = 0; j < 3; j++ )
                {
                    // err is rebuilt on each attempt, so after three failures only the last
                    // attempt's reason is reported, with the record index appended.
                    err = " (Запись:" + i.ToString() + ")";

                    if ( !WriteCommand( GetCommand( i ) ) )
                    {
                        err = ErrNoAnsw + err;
                        isError = true;
                    }
                    else if ( ReadAnswer( out data ) != 0 )
                    {
                        err = ErrNoRead + err;
                        isError = true;
                    }
                    else if ( data.Length != 21 ) // Длина ответа всегда 21 байт
                    {
                        err = ErrNoData + err;
                        isError = true;
                    }
                    else
                        isError = false;

                    if ( !isError )
                        break;
                }

                // A record that fails all three attempts is reported in the status bar and
                // skipped: it gets no node, its children later find no parent, and the progress
                // bar does not advance until the next successful record sets it to i + 1.
                if ( isError )
                {
                    MainForm.ChangeStatus( err, StatusType.Error );
                    errCnt++;
                    continue;
                }

                // Answer layout as used here: bytes 0-1 own ID and 2-3 parent ID, both
                // little-endian, bytes 4-7 the serial number read with BitConverter, byte 20 the
                // state.
                ID = data[ 0 ] + ( data[ 1 ] << 8 );
                var sn = BitConverter.ToUInt32( data, 4 );
                ParentID = data[ 2 ] + ( data[ 3 ] << 8 );
                var state = data[ 20 ];
                
                string deviceName;
                if ( !isHex )
                    deviceName = "id: " + ID.ToString() + "  s/n: " + sn.ToString();
                else
                    deviceName = "id: " + ID.ToString() + "  s/n: " + DeviceWork.BytesToHexString( BitConverter.GetBytes( sn ), ' ', true );

                var child = new TreeNode( deviceName );

                child.Tag = data;
                // States 0, 1 and 2 colour the node red, green and yellow-green; any other value
                // keeps the tree's default colour.
                switch ( state )
                {
                    case 0:
                        child.ForeColor = Color.Red;
                        break;
                    case 1:
                        child.ForeColor = Color.Green;
                        break;
                    case 2:
                        child.ForeColor = Color.YellowGreen;
                        break;
                }
                // Dictionary.Add throws on a repeated key, so every record read must carry a
                // distinct ID.
                nodes.Add( ID, child );                
                try
                {
                    // First throws InvalidOperationException when no group for ParentID exists
                    // yet, and the catch starts one, so child IDs collect per parent in read
                    // order.
                    IDes.First( r => r.Key == ParentID ).Value.Add( ID );
                }
                catch
                {// Если по ключу ParentID нет элемента
                    var list = new List<int> { ID };
                    IDes.Add( ParentID, list );
                }
                progressBar.Value = i + 1;
                Application.DoEvents();
            } // end – построения словаря

            // Строим дерево
            foreach ( var relation in IDes )
            {
                TreeNodeCollection nodeParents;

                if ( relation.Key == 1 )    // корневая ветка базы
                    nodeParents = treeView.Nodes[ 0 ].Nodes;
                else
                {
                    try
                    {
                        var parents = nodes.First( n => n.Key == relation.Key );
                        nodeParents = parents.Value.Nodes;
                    }
                    catch
                    {
                        // A parent ID that matches no record read drops its whole group: the
                        // continue skips those children, so they never appear in the tree.
                        continue;
                    }
                }

                // A node can be attached to a parent that is not yet attached itself, since each
                // TreeNode carries its subtree, so the order in which IDes is walked does not
                // change the final tree.
                foreach ( int childID in relation.Value )
                {
                    try
                    {
                        var childs = nodes.First( n => n.Key == childID );
                        nodeParents.Add( childs.Value );
                    }
                    catch
                    {
                    }
                }
            }
            progressBar.Visible = false;
            treeView.Enabled = true;
            // With errCnt 3 the count 3 is appended to the success text; with no errors nothing is
            // appended.
            var fillErrors = ( errCnt == 0 ? "" : " (Не прочитано " + errCnt.ToString() + " записей)" );
            MainForm.ChangeStatus( "Построение выполнено" + fillErrors, StatusType.Ok );
            treeView.ExpandAll();
        }

        private void treeView_SizeChanged( object sender, EventArgs e )
        {
            // Centres the bar vertically over the tree: height 287 and bar height 23 give top (287
            // - 23) / 2 = 132, the designer's position.
            progressBar.Top = ( treeView.Height - progressBar.Height ) / 2;
        }

        private void treeView_BeforeSelect( object sender, TreeViewCancelEventArgs e )
        {
        }

        private void treeView_NodeMouseClick( object sender, TreeNodeMouseClickEventArgs e )
        {
            // A right click toggles the clicked node's whole branch: Collapse(false) also
            // collapses its descendants, and ExpandAll opens every level below it.
            if ( e.Button != MouseButtons.Right )
                return;
            if ( e.Node.IsExpanded )
                e.Node.Collapse( false );
            else
                e.Node.ExpandAll();
        }

        private void bClose_Click( object sender, EventArgs e )
        {
            Close();
        }

        private void bRefresh_Click( object sender, EventArgs e )
        {
            FillTree();
        }

        // Выполнение команды "Удалить запись"
        private void bDelete_Click( object sender, EventArgs e )
        {
            if ( treeView.SelectedNode == null )
                return;

            if ( MessageBox.Show( "Уверены, что хотите удалить текущую запись?", "Ошибка",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
                return;

            byte[] data;
            var dSn = new byte[ 4 ];                     //deviceSn

            // The root node has no Tag, so selecting it ends here without sending anything.
            data = treeView.SelectedNode.Tag as byte[];
            if ( data == null )
                return;
            for ( int i = 0; i < 4; i++ )
                dSn[ i ] = data[ i + 4 ];

            // The record is addressed by its serial number, bytes 4-7 of its stored answer,
            // appended to this five-byte head for 9 bytes in all.
            byte[] command = new Byte[] { 7, 0, 170, 32, 14 };
            command = command.Concat( dSn ).ToArray();
            var err = "";
            bool isError = false;

            if ( !WriteCommand( command ) )
            {
                err = ErrNoAnsw + err;
                isError = true;
            }
            else if ( ReadAnswer( out data ) != 0 )
            {
                err = ErrNoRead + err;
                isError = true;
            }
            // Only the ReadAnswer status is checked; the content of the answer is not examined
            // before the node is removed.
            if ( isError )
            {
                MessageBox.Show( err, "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }

            // Removing the node also removes its subtree from the view. The node removes itself:
            // under Mono the tree's top-level collection removes only its own nodes.
            treeView.SelectedNode.Remove( );
            
        }
        /// <summary>
        /// Rewrites the text of node and all its descendants from each node's Tag, without
        /// contacting the device; every node below the root must carry a record Tag of at least 8
        /// bytes.
        /// </summary>
        private void Transform ( TreeNode node, bool isHex )
        {
            if (!isHex)
            {
                var data = ( byte[] ) node.Tag;
                var ID = data[ 0 ] + ( data[ 1 ] << 8 );
                var sn = BitConverter.ToUInt32( data, 4 );
                node.Text = "id: " + ID.ToString() + "  s/n: " + sn.ToString();

                foreach ( TreeNode n in node.Nodes )
                    Transform( n, isHex );
            }
            else
            {
                var data = ( byte[] ) node.Tag;
                var ID = data[ 0 ] + ( data[ 1 ] << 8 );
                // The hex serial buffer is AddressLen bytes long with the four serial bytes copied
                // into its start, so AddressLen must be at least 4; any further bytes stay zero
                // and are included in the text.
                var sn = new byte[ MainForm.DeviceSets.AddressLen ];
                for ( int i = 0; i < 4; i++ )
                    sn[ i ] = data[ i + 4 ];
                node.Text = "id: " + ID.ToString() + "  s/n: " + DeviceWork.BytesToHexString( sn, ' ', true );

                foreach ( TreeNode n in node.Nodes )
                    Transform( n, isHex );
            }
        }
        private void cbVisio_Click( object sender, EventArgs e )
        {

        }

        // Выполнение команды "Удалить все записи"
        private void bAllDelete_Click( object sender, EventArgs e )
        {
            if ( MessageBox.Show( "Уверены, что хотите удалить все записи?", "Ошибка",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
                return;

            byte[] data;
            // The clear-all command carries no record argument, only this five-byte head.
            var command = new Byte[] { 3, 0, 170, 32, 15 };
            var err = "";
            var isError = false;

            if ( !WriteCommand( command ) )
            {
                err = ErrNoAnsw + err;
                isError = true;
            }
            else if ( ReadAnswer( out data ) != 0 )
            {
                err = ErrNoRead + err;
                isError = true;
            }
            if ( isError )
            {
                MessageBox.Show( err, "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }
            // On success only the record nodes are cleared; the root with the base serial stays,
            // and nothing is re-read until a refresh.
            treeView.Nodes[ 0 ].Nodes.Clear();
        }


        private void cbVisio_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Guards the call raised from the constructor and any change before the first build,
            // when Nodes[0] does not exist yet.
            if (treeView.Nodes.Count == 0)
                return;
            // Index 0 is "Dec" and 1 is "Hex", in the order the designer adds them; isHex is kept
            // so a later refresh builds in the same format.
            if (cbVisio.SelectedIndex == 0 )
            {
                isHex = false;
                // The base serial is the first four bytes of MainForm.DDreceive, read as UInt32 as
                // in FillTree.
                treeView.Nodes[ 0 ].Text = "База s/n: " + BitConverter.ToUInt32( MainForm.DDreceive, 0 ).ToString();
                foreach ( TreeNode n in treeView.Nodes[ 0 ].Nodes )
                    Transform( n, isHex );
            }
            else
            {
                isHex = true;
                var dSn = new byte[ MainForm.DeviceSets.AddressLen ];
                for ( var i = 0; i < 4; i++ )
                    dSn[ i ] = MainForm.DDreceive[ i ];
                treeView.Nodes[ 0 ].Text = "База s/n: " + DeviceWork.BytesToHexString( dSn, ' ', true );

                foreach ( TreeNode n in treeView.Nodes[ 0 ].Nodes )
                    Transform( n, isHex );
            }
        }
    }
}
