/*
 * Lets the user build the 32-timeslot output frame of a GroomClass by dragging timeslot tiles from
 * four input-port panels, or a blank "empty" tile, onto the output column, and keeps the model and
 * the pictures in step. The main form must call receiveData before the form loads, because the
 * Load handler reads four port colours and names and draws the output from the GroomClass passed
 * in. Pressing on a pick-up box records the source port and timeslot and the dragged picture in
 * sImage. Entering, leaving and releasing over output boxes previews, restores or commits that
 * picture, and a commit writes the mapping through setTimeandPort. Apply hands the edited
 * GroomClass back through the DataObject's update event, and Load and Save move the same 32
 * entries to and from an XML file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using E1UC_DLL;



namespace E1UCApp
{
    /************************************************************
    project: Grooming Setup Form
    
    notes: This is the grooming set up form, it allows for 
    user to manually configure what timeslots to process and how
    to process them.
    
    Key Methods:
    - General_MouseUp
    - DropOffZone_MouseEnter
    - DropOffZone_MouseLeave
    ************************************************************/
    public partial class GroomSetup : Form
    {
        #region variables
        /// <summary>
        /// Has the same signature as receiveData, so a delegate of this type can point at that
        /// method to pass the handles, grooming model, port colours and port names into the form.
        /// </summary>
        public delegate void delPassData(IntPtr[] Handle, GroomClass instance, List<Color> portcolours, List<string> portnames);
        /// <summary>
        /// Set only by the DataObject constructor, and btnApply_Click reports the edited model
        /// through it, so Apply needs the form to be built with that constructor.
        /// </summary>
        private DataObject da;
        private E1UC_API myAPI = new E1UC_API();
        private IntPtr[] Handle_Control;
        private Point ptOriginal = Point.Empty;
        /// <summary>
        /// The grooming model being edited; receiveData replaces this default instance with the
        /// caller's object, so edits made here change that shared object directly.
        /// </summary>
        private GroomClass thisGroomClass = new GroomClass();
        private FileLog myLog = new FileLog();
        /// <summary>
        /// A struct field, so its members are assigned in place; it carries the picture and colour
        /// being dragged and the ones an output box showed before the preview covered it.
        /// </summary>
        private ImageTool sImage;

        //timeslot images
        private List<Image> TSImages = new List<Image>();

        //picture boxes
        List<PictureBox> groomedOutput = new List<PictureBox>();
        /// <summary>
        /// Each source list holds 32 boxes indexed by timeslot, the same indexing as groomedOutput
        /// and TSImages.
        /// </summary>
        List<PictureBox> source1 = new List<PictureBox>();
        List<PictureBox> source2 = new List<PictureBox>();
        List<PictureBox> source3 = new List<PictureBox>();
        List<PictureBox> source4 = new List<PictureBox>();

        //color and name lists of each port
        private List<Color> portColours = new List<Color>();
        /// <summary>
        /// portColours and portNames must each hold at least four entries, indexed by port 0 to 3,
        /// before the Load handler runs.
        /// </summary>
        private List<String> portNames = new List<string>();

        /// <summary>
        /// True from a press on a pick-up box until the next handled mouse-up, and every hover
        /// handler checks it to tell dragging from plain pointing.
        /// </summary>
        private bool bMouseDown = false;
        /// <summary>
        /// Port of the tile being dragged: 0 to 3 for the input panels and 4 for the empty-timeslot
        /// tile.
        /// </summary>
        private int currentPort = 0;
        private int currentTS = 0;
        /// <summary>
        /// Fill byte for empty timeslots, shown and edited as two hex digits; it starts at 0x55.
        /// </summary>
        private Byte emptyDefaultByte = 0x55;
        #endregion
        #region Code Start
        /// <summary>
        /// Emptry constructor
        /// </summary>
        public GroomSetup()
        {
            // The designer builds the grids and wires the Load, button and text-box handlers, and
            // the picture boxes are added to those grids later, in the Load handler.
            InitializeComponent();
            // Log files go to a Log folder beside the running assembly, in eventLog.txt.
            myLog.FileLocation = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Log";
            myLog.FileName = "eventLog.txt";
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="da"></param>
        public GroomSetup(DataObject da) : this()
        {
            // Chains to the parameterless constructor first, so the designer set-up and log path
            // are in place before the DataObject is stored.
            this.da = da;
        }

        /// <summary>
        /// forms initialization and formatting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroomSetup_Load(object sender, EventArgs e)
        {
            //make form look nice
            BackColor = Color.LightBlue;

            //add column headings
            writeLabels(tlpGroomSetup1, tlpGroomSetup1.ColumnCount, tlpGroomSetup1.RowCount);
            // The four input grids are 16 columns by 4 rows and the output grid is 4 columns by 16
            // rows, and writeLabels picks label placement from that shape.
            writeLabels(tlpGroomSetup2, tlpGroomSetup2.ColumnCount, tlpGroomSetup2.RowCount);
            writeLabels(tlpGroomSetup3, tlpGroomSetup3.ColumnCount, tlpGroomSetup3.RowCount);
            writeLabels(tlpGroomSetup4, tlpGroomSetup4.ColumnCount, tlpGroomSetup4.RowCount);
            writeLabels(tlpGroomSetupOutput, tlpGroomSetupOutput.ColumnCount, tlpGroomSetupOutput.RowCount);

            // Setting Text next raises tbEmptyDefaultByte_TextChanged, which parses "55" and
            // copies 0x55 into all 32 emptydefaultbyte entries of thisGroomClass, overwriting
            // whatever the model held.
            tbEmptyDefaultByte.MaxLength = 2;
            tbEmptyDefaultByte.Text = emptyDefaultByte.ToString("x2");

            //add picture boxes and bind to layout panels
            int cnt = 0;
            // cnt = r * 16 + c runs 0 to 31, so row r holds timeslots 0–15 or 16–31.
            for (int r = 0; r < 2; r++)
            {
                for (int c = 0; c < 16; c++)
                {
                    source1.Add(new PictureBox());
                    source2.Add(new PictureBox());
                    source3.Add(new PictureBox());
                    source4.Add(new PictureBox());
                    groomedOutput.Add(new PictureBox());
                    
                    // Input boxes go into rows 1 and 2, between the label rows 0 and 3; for
                    // example, cnt 20 (r 1, c 4) lands at column 4, row 2, under the "TS20" label
                    // in row 3.
                    tlpGroomSetup1.Controls.Add(source1[cnt], c, r + 1);
                    tlpGroomSetup2.Controls.Add(source2[cnt], c, r + 1);
                    tlpGroomSetup3.Controls.Add(source3[cnt], c, r + 1);
                    tlpGroomSetup4.Controls.Add(source4[cnt], c, r + 1);
                    // The output grid is transposed: column and row swap, so cnt 20 goes to column
                    // 2, row 4, beside the "TS20" label that writeLabels puts in column 3, row 4.
                    tlpGroomSetupOutput.Controls.Add(groomedOutput[cnt], r + 1, c);

                    // Anchor None centres each box in its cell instead of pinning it to a cell
                    // edge.
                    source1[cnt].Anchor = AnchorStyles.None;
                    source2[cnt].Anchor = AnchorStyles.None;
                    source3[cnt].Anchor = AnchorStyles.None;
                    source4[cnt].Anchor = AnchorStyles.None;
                    groomedOutput[cnt].Anchor = AnchorStyles.None;
                    cnt++;
                }
            }

            //add images to list and tag them
            TSImages.Add(Properties.Resources.timeslot0);
            TSImages.Add(Properties.Resources.timeslot1);
            TSImages.Add(Properties.Resources.timeslot2);
            TSImages.Add(Properties.Resources.timeslot3);
            TSImages.Add(Properties.Resources.timeslot4);
            TSImages.Add(Properties.Resources.timeslot5);
            TSImages.Add(Properties.Resources.timeslot6);
            TSImages.Add(Properties.Resources.timeslot7);
            TSImages.Add(Properties.Resources.timeslot8);
            TSImages.Add(Properties.Resources.timeslot9);
            TSImages.Add(Properties.Resources.timeslot10);
            TSImages.Add(Properties.Resources.timeslot11);
            TSImages.Add(Properties.Resources.timeslot12);
            TSImages.Add(Properties.Resources.timeslot13);
            TSImages.Add(Properties.Resources.timeslot14);
            TSImages.Add(Properties.Resources.timeslot15);
            TSImages.Add(Properties.Resources.timeslot16);
            TSImages.Add(Properties.Resources.timeslot17);
            TSImages.Add(Properties.Resources.timeslot18);
            TSImages.Add(Properties.Resources.timeslot19);
            TSImages.Add(Properties.Resources.timeslot20);
            TSImages.Add(Properties.Resources.timeslot21);
            TSImages.Add(Properties.Resources.timeslot22);
            TSImages.Add(Properties.Resources.timeslot23);
            TSImages.Add(Properties.Resources.timeslot24);
            TSImages.Add(Properties.Resources.timeslot25);
            TSImages.Add(Properties.Resources.timeslot26);
            TSImages.Add(Properties.Resources.timeslot27);
            TSImages.Add(Properties.Resources.timeslot28);
            TSImages.Add(Properties.Resources.timeslot29);
            TSImages.Add(Properties.Resources.timeslot30);
            TSImages.Add(Properties.Resources.timeslot31);
            // Each tag records the timeslot number of its picture.
            for (int ts = 0; ts < 32; ts++)
            {
                TSImages[ts].Tag = ts;
            }

            //allow the drop off zones to accept data
            tlpGroomSetupOutput.AllowDrop = true;

            // All four ports show the same 32 Image objects; only each panel's back colour tells
            // the ports apart.
            for (int ts = 0; ts < 32; ts++)
            {
                //make the ports show tb
                source1[ts].Image = TSImages[ts];
                source2[ts].Image = TSImages[ts];
                source3[ts].Image = TSImages[ts];
                source4[ts].Image = TSImages[ts];

                // Timeslot 0 gets no pick-up or drop-off handlers in any panel, so it can be
                // neither dragged from a port nor overwritten in the output.
                if (ts > 0) //make ts 0 untransferrable
                {
                    source1[ts].MouseLeave += PickUpZone_MouseLeave;
                    source1[ts].MouseEnter += PickUpZone_MouseEnter;
                    source1[ts].MouseDown += PickUp_MouseDown;

                    source2[ts].MouseLeave += PickUpZone_MouseLeave;
                    source2[ts].MouseEnter += PickUpZone_MouseEnter;
                    source2[ts].MouseDown += PickUp_MouseDown;

                    source3[ts].MouseLeave += PickUpZone_MouseLeave;
                    source3[ts].MouseEnter += PickUpZone_MouseEnter;
                    source3[ts].MouseDown += PickUp_MouseDown;

                    source4[ts].MouseLeave += PickUpZone_MouseLeave;
                    source4[ts].MouseEnter += PickUpZone_MouseEnter;
                    source4[ts].MouseDown += PickUp_MouseDown;

                    source1[ts].MouseUp += General_MouseUp;
                    source2[ts].MouseUp += General_MouseUp;
                    source3[ts].MouseUp += General_MouseUp;
                    source4[ts].MouseUp += General_MouseUp;
                    // Mouse-up is wired on source boxes too; there addtolist finds no output box
                    // and no "Drop Off" tag, so it only ends the drag.
                    groomedOutput[ts].MouseUp += General_MouseUp;

                    // This tag is the marker General_MouseUp checks before it writes the dragged
                    // picture into a box.
                    groomedOutput[ts].AccessibleDescription = "Drop Off";
                    groomedOutput[ts].MouseLeave += DropOffZone_MouseLeave;
                    groomedOutput[ts].MouseEnter += DropOffZone_MouseEnter;
                }
                else
                {
                    // Over output timeslot 0 the cursor changes to "No" while dragging, and it
                    // changes back to the hand when the pointer leaves.
                    groomedOutput[0].MouseEnter += ForbiddenZone_MouseEnter;
                    groomedOutput[0].MouseLeave += ForbiddenZone_MouseLeave;
                }
            }
            // The empty tile has no image, so dragging it carries a null picture and its
            // light-gray colour; it has no mouse-up handler, so pressing and releasing on it
            // leaves bMouseDown set.
            pbEmptyTS.MouseLeave += PickUpZone_MouseLeave;
            pbEmptyTS.MouseEnter += PickUpZone_MouseEnter;
            pbEmptyTS.MouseDown += PickUp_MouseDown;
            
            //make the input panels their respecitve colours
            tlpGroomSetup1.BackColor = portColours[0];
            // These lines throw if receiveData did not give at least four colours, and the
            // port-name lines that follow throw in the same way.
            tlpGroomSetup2.BackColor = portColours[1];
            tlpGroomSetup3.BackColor = portColours[2];
            tlpGroomSetup4.BackColor = portColours[3];

            // Draws the output column from the current model: pictures first, then back colours.
            addGroomImages();
            setPortColour();

            //set the name of the panel
            lblPort1name.Text = portNames[0];
            lblPort2name.Text = portNames[1];
            lblPort3name.Text = portNames[2];
            lblPort4Name.Text = portNames[3];
        }

        /// <summary>
        /// recieve data from main form
        /// </summary>
        /// <param name="Handle_Instance"></param>
        /// <param name="groomclass"></param>
        public void receiveData(IntPtr[] handle_Instance, GroomClass groomclass, List<Color> portcolours, List<string> portnames)
        {
            // Only stores references; nothing is drawn here, which is why the call must come
            // before Load.
            Handle_Control = handle_Instance;
            thisGroomClass = groomclass;
            portColours = portcolours;
            portNames = portnames;
        }
        #endregion
        #region Write TS labels
        /// <summary>
        /// adds the TS# label to the proper zone
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="columncount"></param>
        /// <param name="rowcount"></param>
        private void writeLabels(TableLayoutPanel instance, int columncount, int rowcount)
        {
            // The shape tells the two grid kinds apart: wide grids (16 by 4) get labels along rows
            // 0 and 3, tall grids (4 by 16) down columns 0 and 3.
            List<Label> lbls;
            if (rowcount < columncount)
            {
                lbls = new List<Label>();
                for (int cnt = 0; cnt < 16; cnt++)
                {
                    lbls.Add(new Label());
                    // Each label takes a font 2 points smaller than its default.
                    lbls[cnt].Font = new Font(lbls[cnt].Font.FontFamily, lbls[cnt].Font.Size - 2);
                    lbls[cnt].Text = "TS" + cnt;
                    instance.Controls.Add(lbls[cnt], cnt, 0);
                }
                for (int cnt = 0; cnt < 16; cnt++)
                {
                    lbls.Add(new Label());
                    // Copies lbls[0]'s font, already reduced, so labels 16–31 are the same size as
                    // labels 0–15.
                    lbls[cnt + 16].Font = new Font(lbls[0].Font.FontFamily, lbls[0].Font.Size);
                    lbls[cnt + 16].Text = "TS" + (cnt + 16);
                    instance.Controls.Add(lbls[cnt + 16], cnt, 3);
                }
            }
            else
            {
                lbls = new List<Label>();
                for (int cnt = 0; cnt < 16; cnt++)
                {
                    lbls.Add(new Label());
                    lbls[cnt].Font = new Font(lbls[cnt].Font.FontFamily, lbls[cnt].Font.Size - 2);
                    lbls[cnt].Text = "TS" + cnt;
                    // In the tall output grid, timeslot n's label sits in column 0 or 3 at row n
                    // mod 16, matching the transposed picture-box placement.
                    instance.Controls.Add(lbls[cnt], 0, cnt);
                }
                for (int cnt = 0; cnt < 16; cnt++)
                {
                    lbls.Add(new Label());
                    lbls[cnt + 16].Font = new Font(lbls[0].Font.FontFamily, lbls[0].Font.Size);
                    lbls[cnt + 16].Text = "TS" + (cnt + 16);
                    instance.Controls.Add(lbls[cnt + 16], 3, cnt);
                }
            }
        }
        #endregion
        #region Mouse events
        /// <summary>
        /// allows for clicking something to move it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void PickUp_MouseDown(object sender, MouseEventArgs e)
        {

            if (sender is PictureBox)
            {
                PictureBox tempPictureBox = (PictureBox)sender;
                // Records the source port and timeslot before the picture is taken, so a later
                // drop knows which mapping to write.
                setpickup(sender);
                sImage.TransportImage = tempPictureBox.Image;
                sImage.TransportColor = tempPictureBox.BackColor;
                // The gray fill is drawn straight onto the screen, and the Invalidate below queues
                // a normal repaint of the box's own picture.
                Graphics tempGraphics = tempPictureBox.CreateGraphics();
                tempGraphics.Clear(Color.Gray);

                tempGraphics.Dispose();
                tempPictureBox.Invalidate();
                // Releasing the capture that a press gives the pressed control lets MouseEnter,
                // MouseLeave and MouseUp fire on whichever box is under the pointer during the
                // drag.
                tempPictureBox.Capture = false;
                bMouseDown = true;
                this.Cursor = Cursors.Hand;
                
            }

        }

        /// <summary>
        /// intiate mouse up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void General_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Default;
            // A release with no drag in progress only resets the cursor.
            if (bMouseDown == false) return;
            if (sender is PictureBox)
            {
                // Updates the model when the sender is an output box; for any other sender it
                // matches nothing and changes nothing.
                addtolist(sender);
                PictureBox tempPictureBox = (PictureBox)sender;

                if (tempPictureBox.AccessibleDescription == "Drop Off")
                {
                    // Makes the preview shown by DropOffZone_MouseEnter stay; bMouseDown is
                    // cleared just below, so the following MouseLeave returns early and does not
                    // restore the stored picture.
                    tempPictureBox.Image = sImage.TransportImage;
                    tempPictureBox.BackColor = sImage.TransportColor;
                }
                tempPictureBox.Capture = false;
            }
            bMouseDown = false;
        }

        private void DropOffZone_MouseUp(object sender, EventArgs e)
        {
            bMouseDown = false;
        }

        /// <summary>
        /// displays a "cannot drop off" cursor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ForbiddenZone_MouseEnter(object sender, EventArgs e)
        {
            // The cursor changes only while a tile is being dragged.
            if (bMouseDown == false) return;
      
            this.Cursor = Cursors.No;
        }

        /// <summary>
        /// displays a hand cursor again
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ForbiddenZone_MouseLeave(object sender, EventArgs e)
        {
            if (bMouseDown == false) return;
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// allows the images to be animated as they are moved over
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DropOffZone_MouseEnter(object sender, EventArgs e)
        {
            if (bMouseDown == false) return;
            if (sender is PictureBox)
            {
                PictureBox tempPictureBox = (PictureBox)sender;
                // Saves what the box showed so DropOffZone_MouseLeave can put it back if the drag
                // moves on without a drop.
                sImage.StoreImage = tempPictureBox.Image;
                sImage.StoreColor = tempPictureBox.BackColor;
                tempPictureBox.Image = sImage.TransportImage;
                tempPictureBox.BackColor = sImage.TransportColor;
                tempPictureBox.Capture = false;
            }
        }

        /// <summary>
        /// allows images to return when mouse back out
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DropOffZone_MouseLeave(object sender, EventArgs e)
        {
            if (bMouseDown == false) return;
            if (sender is PictureBox)
            {
                PictureBox tempPictureBox = (PictureBox)sender;
       
                    // Restores the picture and colour saved on entry, undoing the preview.
                    tempPictureBox.Image = sImage.StoreImage;
                    tempPictureBox.BackColor = sImage.StoreColor;
                    tempPictureBox.Capture = false;
                
            }
        }

        private void PickUpZone_MouseEnter(object sender, EventArgs e)
        {
            // The outline is drawn only when not dragging, so the highlight marks what can be
            // picked up.
            if (bMouseDown == true) return;
            if (sender is PictureBox)
            {
                PictureBox tempPictureBox = (PictureBox)sender;
                // Draws a 1-pixel red rectangle around the box's edge; it is painted directly on
                // screen and lasts only until the box next repaints.
                Pen p = new Pen(Color.Red, 1);
                Graphics g = tempPictureBox.CreateGraphics();                
                g.DrawLine(p, 0, 0, 0, tempPictureBox.Height);
                g.DrawLine(p, 0, tempPictureBox.Height-1, tempPictureBox.Width, tempPictureBox.Height-1);
                g.DrawLine(p, tempPictureBox.Width-1, tempPictureBox.Height, tempPictureBox.Width-1, 0);
                g.DrawLine(p, tempPictureBox.Width, 0, 0, 0);
                p.Dispose();
                g.Dispose();
            }
        }

        private void PickUpZone_MouseLeave(object sender, EventArgs e)
        {
            if (bMouseDown == true) return;
            if (sender is PictureBox)
            {
                PictureBox tempPictureBox = (PictureBox)sender;
                Graphics g = tempPictureBox.CreateGraphics();
                // Clears the red outline, and Invalidate then repaints the box's picture over the
                // white fill.
                g.Clear(Color.White);
                g.Dispose();
                tempPictureBox.Invalidate();
            }
        }
        #endregion
        #region ts manip

        /// <summary>
        /// apply changes and close form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApply_Click(object sender, EventArgs e)
        {
          
            // Sends the same GroomClass object that every drop, load and default edit changed.
            DataObjectEventArgs e2 = new DataObjectEventArgs(thisGroomClass);
            da.InvokeUpdated(this, e2);
           
            this.Close();
        }

        /// <summary>
        /// close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Scans all 32 slots of each port list; a sender matches at most one box, so the else-if
        /// and if mix still records a single port and timeslot.
        /// </summary>
        private void setpickup(object sender)
        {
            for (int ts = 0; ts < 32; ts++)
            {
                if (sender.Equals(source1[ts]))
                {
                    currentPort = 0;
                    currentTS = ts;
                }
                else if (sender.Equals(source2[ts]))
                {
                    currentPort = 1;
                    currentTS = ts;
                }
                if (sender.Equals(source3[ts]))
                {
                    currentPort = 2;
                    currentTS = ts;
                }
                if (sender.Equals(source4[ts]))
                {
                    currentPort = 3;
                    currentTS = ts;
                }
                if (sender.Equals(pbEmptyTS))
                {
                    // The empty tile is given port 4, timeslot 0, which addtolist reads as "make
                    // this output timeslot empty".
                    currentPort = 4;
                    currentTS = 0;
                }
            }
        }

        /// <summary>
        /// adds the timeslot image to the selected timeslot
        /// </summary>
        /// <param name="sender"></param>
        private void addtolist(object sender)
        {
            
            for (int ts = 0; ts < 32; ts++)
            {
                if (sender.Equals(groomedOutput[ts]))
                {
                    // The output timeslot ts gets the recorded source timeslot and port plus the
                    // current fill byte, and the last argument is true only for the empty tile.
                    if (currentPort == 4 && currentTS == 0)
                        thisGroomClass.setTimeandPort((Byte)ts, (Byte)currentTS, (Byte)currentPort, emptyDefaultByte, true);
                    else
                        thisGroomClass.setTimeandPort((Byte)ts, (Byte)currentTS, (Byte)currentPort, emptyDefaultByte, false);
                }
            }
        }

        /// <summary>
        /// add images to the grooming output
        /// </summary>
        private void addGroomImages()
        {
            for (int ts = 0; ts < 32; ts++)
            {
                // Empty timeslots show no picture, whatever source they hold.
                if(thisGroomClass.timeslotempty[ts])
                {
                    groomedOutput[ts].Image = null;
                }
                else
                {
                    // The picture shows the source timeslot number; a source above 31 matches no
                    // case and leaves the box's previous picture.
                    switch (thisGroomClass.source[ts])
                    {
                        case 0:
                            // Source 0 with E1 value 4 shows no image, as in the main window.
                            if (thisGroomClass.E1[ts] == 4) groomedOutput[ts].Image = null;
                            else groomedOutput[ts].Image = Properties.Resources.timeslot0;
                            break;
                        case 1:
                            groomedOutput[ts].Image = Properties.Resources.timeslot1;
                            break;
                        case 2:
                            groomedOutput[ts].Image = Properties.Resources.timeslot2;
                            break;
                        case 3:
                            groomedOutput[ts].Image = Properties.Resources.timeslot3;
                            break;
                        case 4:
                            groomedOutput[ts].Image = Properties.Resources.timeslot4;
                            break;
                        case 5:
                            groomedOutput[ts].Image = Properties.Resources.timeslot5;
                            break;
                        case 6:
                            groomedOutput[ts].Image = Properties.Resources.timeslot6;
                            break;
                        case 7:
                            groomedOutput[ts].Image = Properties.Resources.timeslot7;
                            break;
                        case 8:
                            groomedOutput[ts].Image = Properties.Resources.timeslot8;
                            break;
                        case 9:
                            groomedOutput[ts].Image = Properties.Resources.timeslot9;
                            break;
                        case 10:
                            groomedOutput[ts].Image = Properties.Resources.timeslot10;
                            break;
                        case 11:
                            groomedOutput[ts].Image = Properties.Resources.timeslot11;
                            break;
                        case 12:
                            groomedOutput[ts].Image = Properties.Resources.timeslot12;
                            break;
                        case 13:
                            groomedOutput[ts].Image = Properties.Resources.timeslot13;
                            break;
                        case 14:
                            groomedOutput[ts].Image = Properties.Resources.timeslot14;
                            break;
                        case 15:
                            groomedOutput[ts].Image = Properties.Resources.timeslot15;
                            break;
                        case 16:
                            groomedOutput[ts].Image = Properties.Resources.timeslot16;
                            break;
                        case 17:
                            groomedOutput[ts].Image = Properties.Resources.timeslot17;
                            break;
                        case 18:
                            groomedOutput[ts].Image = Properties.Resources.timeslot18;
                            break;
                        case 19:
                            groomedOutput[ts].Image = Properties.Resources.timeslot19;
                            break;
                        case 20:
                            groomedOutput[ts].Image = Properties.Resources.timeslot20;
                            break;
                        case 21:
                            groomedOutput[ts].Image = Properties.Resources.timeslot21;
                            break;
                        case 22:
                            groomedOutput[ts].Image = Properties.Resources.timeslot22;
                            break;
                        case 23:
                            groomedOutput[ts].Image = Properties.Resources.timeslot23;
                            break;
                        case 24:
                            groomedOutput[ts].Image = Properties.Resources.timeslot24;
                            break;
                        case 25:
                            groomedOutput[ts].Image = Properties.Resources.timeslot25;
                            break;
                        case 26:
                            groomedOutput[ts].Image = Properties.Resources.timeslot26;
                            break;
                        case 27:
                            groomedOutput[ts].Image = Properties.Resources.timeslot27;
                            break;
                        case 28:
                            groomedOutput[ts].Image = Properties.Resources.timeslot28;
                            break;
                        case 29:
                            groomedOutput[ts].Image = Properties.Resources.timeslot29;
                            break;
                        case 30:
                            groomedOutput[ts].Image = Properties.Resources.timeslot30;
                            break;
                        case 31:
                            groomedOutput[ts].Image = Properties.Resources.timeslot31;
                            break; 
                    }
                }  
            }
        }

        /// <summary>
        /// set the color coding of the timeslots based on mapping
        /// </summary>
        private void setPortColour()
        {
            for (int ts = 0; ts < 32; ts++)
            {
                if (thisGroomClass.timeslotempty[ts])
                {
                    groomedOutput[ts].BackColor = Color.LightGray;
                }
                else
                {
                    // The colour shows the source port: E1 values 0 to 3 use that port's colour, 4
                    // (the empty tile's port) is light gray, and any other value leaves the colour
                    // unchanged.
                    switch (thisGroomClass.E1[ts])
                    {
                        case 0:
                            groomedOutput[ts].BackColor = portColours[0];
                            break;
                        case 1:
                            groomedOutput[ts].BackColor = portColours[1];
                            break;
                        case 2:
                            groomedOutput[ts].BackColor = portColours[2];
                            break;
                        case 3:
                            groomedOutput[ts].BackColor = portColours[3];
                            break;
                        case 4:
                            groomedOutput[ts].BackColor = Color.LightGray;
                            break;
                    }
                }
                
            }
        }
        #endregion
        #region Button Events
        /// <summary>
        /// Marks output timeslots 1 to 31 empty with source 0, port 0 and the current fill byte,
        /// and leaves timeslot 0 as it is.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            for(int ts = 1; ts < 32; ts++)
            {
                thisGroomClass.setTimeandPort((Byte)ts, 0, 0, emptyDefaultByte, true);
            }
            // The model changed but the boxes did not, so both redraw passes must run.
            setPortColour();
            addGroomImages();
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            myLog.RecordMessage("Loading Settings", Log.MessageType.Informational);
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = ".xml";
            ofd.InitialDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Grooming Settings";
            if (ofd.ShowDialog() == DialogResult.Cancel)
                return;

            string filename = ofd.FileName;
            // Reads the layout btnSave_Click writes: a root, then 32 child elements whose names
            // are not checked, each holding Source, E1, Empty and EDB in that order.
            using (XmlReader reader = XmlReader.Create(filename))
            {


                try
                {
                    // The first ReadStartElement skips the XML declaration and enters the root
                    // element.
                    reader.ReadStartElement();

                    for (int ts = 0; ts < 32; ts++)
                    {
                        reader.ReadStartElement();
                        // Values are parsed as decimal bytes, and Empty as "True" or "False",
                        // matching the ToString output of Save.
                        thisGroomClass.source[ts] = Convert.ToByte(reader.ReadElementString("Source"));
                        thisGroomClass.E1[ts] = Convert.ToByte(reader.ReadElementString("E1"));
                        thisGroomClass.timeslotempty[ts] = Convert.ToBoolean(reader.ReadElementString("Empty"));
                        thisGroomClass.emptydefaultbyte[ts] = Convert.ToByte(reader.ReadElementString("EDB"));
                        reader.ReadEndElement();
                    }
                }
                catch
                {
                    // Timeslots read before the bad element keep their new values, so a failed
                    // load can leave a mix of file and previous settings.
                    MessageBox.Show("This file is incorrectly formatted. Please try again");
                }

            }

            // Redraws even after a failed load, so the display shows whatever the model now holds.
            addGroomImages();
            setPortColour();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            myLog.RecordMessage("Saving Settings", Log.MessageType.Informational);
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Grooming Settings";
            sfd.AddExtension = true;
            sfd.DefaultExt = ".xml";
            if (sfd.ShowDialog() == DialogResult.Cancel)
                return;
            string filename = sfd.FileName;
            // Writes root "Timeslots" with children "Timeslot0" to "Timeslot31", each holding
            // Source, E1, Empty and EDB elements.
            using (XmlWriter writer = XmlWriter.Create(filename))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Timeslots");
                for (int ts = 0; ts < 32; ts++)
                {
                    writer.WriteStartElement(String.Format("Timeslot{0}", ts));
                    writer.WriteElementString("Source", thisGroomClass.source[ts].ToString());
                    writer.WriteElementString("E1", thisGroomClass.E1[ts].ToString());
                    writer.WriteElementString("Empty", thisGroomClass.timeslotempty[ts].ToString());
                    writer.WriteElementString("EDB", thisGroomClass.emptydefaultbyte[ts].ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
        #endregion
        #region Empty TS interaction

        private void tbEmptyDefaultByte_TextChanged(object sender, EventArgs e)
        {
            // MaxLength is 2, so this runs only once both hex digits are present; for one
            // character it does nothing.
            if (tbEmptyDefaultByte.Text.Length == 2)
            {
                string temp = tbEmptyDefaultByte.Text;
                char[] c = new char[2];

                temp.CopyTo(0, c, 0, 2);
                // byteLookUpTable returns 16 for any non-hex character, so a value above 15
                // rejects that digit.
                byte hi = byteLookUpTable(c[0]);
                if (hi > 15)
                {
                    MessageBox.Show("Invalid number. Please re-enter in hexidecimal format");
                }
                else
                {
                    byte lo = byteLookUpTable(c[1]);
                    if (lo > 15)
                    {
                        MessageBox.Show("Invalid number. Please re-enter in hexidecimal format");
                    }
                    else
                    {
                        // Builds the byte from the two digits, for example "a5": hi 10 shifted to
                        // 160, plus lo 5, gives 0xA5 (165).
                        emptyDefaultByte = (Byte)(hi << 4);
                        emptyDefaultByte += lo;
                    }
                }

                Console.WriteLine((int)emptyDefaultByte);
                Console.WriteLine(Convert.ToChar(emptyDefaultByte));


                // Runs even when a digit was rejected, in which case the previous emptyDefaultByte
                // is copied into all 32 timeslots.
                for (int ts = 0; ts < 32; ts++)
                {
                    thisGroomClass.emptydefaultbyte[ts] = emptyDefaultByte;
                }

                
            }
        }

        private Byte byteLookUpTable(Char character)
        {
            // 16 is one past the largest hex digit and marks a character that is not a hex digit;
            // both upper and lower case letters are accepted.
            Byte returnValue = 16;
            switch (character)
            {
                case '0':
                    returnValue = 0;
                    break;
                case '1':
                    returnValue = 1;
                    break;
                case '2':
                    returnValue = 2;
                    break;
                case '3':
                    returnValue = 3;
                    break;
                case '4':
                    returnValue = 4;
                    break;
                case '5':
                    returnValue = 5;
                    break;
                case '6':
                    returnValue = 6;
                    break;
                case '7':
                    returnValue = 7;
                    break;
                case '8':
                    returnValue = 8;
                    break;
                case '9':
                    returnValue = 9;
                    break;
                case 'a':
                    returnValue = 10;
                    break;
                case 'A':
                    returnValue = 10;
                    break;
                case 'B':
                    returnValue = 11;
                    break;
                case 'b':
                    returnValue = 11;
                    break;
                case 'C':
                    returnValue = 12;
                    break;
                case 'c':
                    returnValue = 12;
                    break;
                case 'D':
                    returnValue = 13;
                    break;
                case 'd':
                    returnValue = 13;
                    break;
                case 'E':
                    returnValue = 14;
                    break;
                case 'e':
                    returnValue = 14;
                    break;
                case 'F':
                    returnValue = 15;
                    break;
                case 'f':
                    returnValue = 15;
                    break;
                default:
                    break;
            }

            return returnValue;
        }
        #endregion
        /// <summary>
        /// Transport fields hold the picture and colour taken from the pick-up box, and Store
        /// fields hold what the output box under the pointer showed before the preview.
        /// </summary>
        private struct ImageTool
        {
            public Image TransportImage;
            public Color TransportColor;
            public Image StoreImage;
            public Color StoreColor;
        }

  }
}
