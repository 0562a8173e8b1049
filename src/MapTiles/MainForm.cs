/*
 * Windows form that loads a tile map file, renders it to a bitmap, and lets the user inspect and
 * edit it. Loading, cropping or refreshing stores the grid in myTopMap, renders it through
 * MapFileIO into myImg, and shrinks that into thumbImg for the thumbnail box. Moving the mouse
 * over the thumbnail draws a yellow outline of the region the main view would show at the current
 * zoom, and clicking copies that region of myImg into the main view. The list, replace, blocking
 * and save buttons pass myTopMap to MapFileIO, and do nothing or report that no map is loaded when
 * it is null. Zoom changes take effect only on the next mouse move or click over the thumbnail.
 */
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Collections.Generic;

namespace MapTiles
{
	/// <summary>
	/// Main window of the map viewer.
	/// </summary>
	public class MainForm : Form
	{
	    //colors
	    private Color backGroundColor;

	    //images
	    private Image myImg;
	    /// <summary>
	    /// Thumbnail-sized copy of myImg with no outline drawn on it; each mouse move over the
	    /// thumbnail starts from a fresh copy of it, so old outlines disappear.
	    /// </summary>
	    private Image thumbImg;

	    //zoomFactor
	    private double zoomFactor;
        #region Components
		private Button btnLoadImage;
		private Button btnSave;
		private Button btnSaveAtr;
		private Button btnSaveMap;
		private Button button3;
		private Button button5;
		private Button button6;
		private Button button7;
		private Button button8;
		private Button button9;
		private Button button10;
        private Button donate;
		private CheckBox checkDisplayBlock;
		private CheckBox checkDisplayHeight;
	    private CheckBox checkDisplaySafeZone;
		private CheckBox checkDisplaySeaLand;
		private IContainer components;
		private Label labelMapSizeValue;
		private Label labelSectionSizeValue;
        private Label label1;
        private Label label2;
		private TileGrid myTopMap;
		private Panel panel1;
        private Panel panel2;
		private PictureBox picMainView;
		private PictureBox picThumbNavigator;
		private TrackBar trbZoomFactor;
        #endregion
            
		/// <summary>
		/// Creates a new MainForm.
		/// </summary>
		public MainForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            // The designer sets the track bar's Value before hooking ValueChanged, so the handler
            // never runs for the initial value of 10 and the factor of 1.0 must be computed here.
            zoomFactor = trbZoomFactor.Value / 10.0;
            // Captures the designer's thumbnail colour before any map is shown; it is reused to
            // clear the main view bitmap and to reset both boxes' backgrounds in drawInfo.
            backGroundColor = picThumbNavigator.BackColor;
            // The thumbnail bitmap is built at exactly the box size, so centring shows it whole
            // and mouse coordinates map straight onto it.
            picThumbNavigator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // The main view bitmap is also built at the box size, so stretching leaves it at
            // one-to-one scale.
            picMainView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		}
		
		void BtnLoadImageClick(object sender, EventArgs e)
		{
			//selecting your topMap
			OpenFileDialog openFileDialog = new OpenFileDialog
				                               {
				                                   AddExtension = false,
				                                   CheckFileExists = true,
				                                   CheckPathExists = true,
				                                   Filter = "Map File|*.map",
				                                   Multiselect = false,
				                                   ReadOnlyChecked = false,
				                                   ShowHelp = true,
				                                   ShowReadOnly = false,
				                                   SupportMultiDottedExtensions = true,
				                                   Title = "Select a top map file...",
				                                   ValidateNames = true
				                               };

		    //image opening
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
			    // Every reference to the old map and its bitmaps is cleared first, so if loading
			    // throws, the form is left with no map and the other buttons treat it as unloaded.
			    try
			    {
			        //you reset the topMap
			        this.myTopMap = null;
			        //you reset the images
			        this.myImg = null;
			        this.thumbImg = null;
			        this.picMainView.Image = null;
			        this.picThumbNavigator.Image = null;
			        // Forces a collection so the memory held by the dropped bitmaps can be
			        // reclaimed before the new map is read and rendered.
			        GC.Collect();
			        
			        //your reload the topMap
			        this.myTopMap = MapFileIO.LoadMap(openFileDialog.FileName);
			        // Renders the new map into myImg and the thumbnail; the main view stays empty
			        // until the thumbnail is clicked.
			        this.updateMap();
			        MessageBox.Show("Map Loaded");
			    }
			    catch (Exception ex)
			    {
			        // Any failure in loading or rendering ends here, with the exception text
			        // placed directly before the hint.
			        MessageBox.Show("An error occured loading the map "+ openFileDialog.FileName +"\r\n" + ex.Message +"Please ensure you select a supported top map type.","Error",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			    }
			}
			
			// Disposed whether or not the user confirmed; the file name has already been read by
			// this point.
			openFileDialog.Dispose();
		}
		
		void BtnSaveClick(object sender, EventArgs e)
		{
		    // Each save handler has the same shape: it requires a loaded map, asks for a path,
		    // then hands the path and the grid to MapFileIO.
		    if (this.myTopMap != null)
		    {
		        //selecting your blk file to create
		        SaveFileDialog saveFileDialog = new SaveFileDialog()
		                                            {
		                                                AddExtension = true,
		                                                CheckPathExists = true,
		                                                DefaultExt = ".blk",
		                                                Title = "Select .blk file",
		                                                Filter = "Map Blk File|*.blk"
		                                            };
		        if (saveFileDialog.ShowDialog() == DialogResult.OK)
		        {
		            MapFileIO.ExportBlockFile(saveFileDialog.FileName, myTopMap);
		            MessageBox.Show("Blk file saved");
		        }
		    }
		    else MessageBox.Show("No map currently loaded");
		}
		
		void BtnSaveAtrClick(object sender, EventArgs e)
		{
		    if (this.myTopMap != null)
		    {
		        //selecting your atr file to create
		        SaveFileDialog saveFileDialog = new SaveFileDialog()
		                                            {
		                                                AddExtension = true,
		                                                CheckPathExists = true,
		                                                DefaultExt = ".atr",
		                                                Title = "Select .atr file",
		                                                Filter = "Map Atr File|*.atr"
		                                            };
		        if (saveFileDialog.ShowDialog() == DialogResult.OK)
		        {
		            // The attribute export gets the same grid as the block export; only the
		            // MapFileIO routine differs.
		            MapFileIO.ExportAttributeFile(saveFileDialog.FileName, myTopMap);
		            MessageBox.Show("Atr file saved");
		        }
		    }
		    else MessageBox.Show("No map currently loaded");
		}
		
		void BtnSaveMapClick(object sender, EventArgs e)
		{
		    if (this.myTopMap != null)
		    {
		        //selecting your map file to create
		        SaveFileDialog saveFileDialog = new SaveFileDialog()
		                                            {
		                                                AddExtension = true,
		                                                CheckPathExists = true,
		                                                DefaultExt = ".map",
		                                                Title = "Select .map file",
		                                                Filter = "Top Map File|*.map"
		                                            };
		        if (saveFileDialog.ShowDialog() == DialogResult.OK)
		        {
		            // Writes the grid as it is in memory, including any replace, crop or mask
		            // edits made since loading.
		            MapFileIO.SaveMapBinary(saveFileDialog.FileName, myTopMap);
		            MessageBox.Show("Map file saved");
		        }
		    }
		    else MessageBox.Show("No map currently loaded");
		}
		
		void BtnRefreshMapClick(object sender, EventArgs e)
		{
		    // Re-renders with the current checkbox states; changing a checkbox has no effect until
		    // this or another redraw runs.
		    this.updateMap();
		}
		
		private void BtnListAreasClick(object sender, EventArgs e)
        {
            if (this.myTopMap != null)
            {
                // The placeholder is overwritten by both branches below.
                string message = "<Error>";
                // The byte codes returned here are printed one per line in list order.
                List<byte> areas = MapFileIO.CollectPrimaryCodes(myTopMap);
                if (areas.Count == 0) 
                {
                    message = "Current map refers to no area.";
                }
                else
                {
                    message = "Current map refers to the following areas (refer to areaSet for further info): \n";
                    for (int i = 0; i < areas.Count; i++)
                    {
                        message = message + "- " + areas[i] + "\n";
                    }
                }
                MessageBox.Show(message);
            }
        }

        private void BtnReplaceAreaClick(object sender, EventArgs e)
        {
            if (this.myTopMap != null)
            {
                byte oldArea;
                // The dialog's result is not consulted; only its two text values are read, and
                // both must parse as bytes before anything changes.
                ReplaceDialog dialog = new ReplaceDialog();
                dialog.ShowDialog();
                String oa = dialog.OldValue;
                String na = dialog.NewValue;
                dialog.Dispose();
                if (!Byte.TryParse(oa, out oldArea))
                {
                    MessageBox.Show("Value to replace is incorrect !");
                    return;
                }
                byte newArea;
                if (!Byte.TryParse(na, out newArea))
                {
                    MessageBox.Show("New value is incorrect !");
                    return;
                }

                // Edits the grid in place and returns how many tiles changed; the view is not
                // redrawn here.
                int count = MapFileIO.ReplacePrimaryCode(myTopMap, oldArea, newArea);
                MessageBox.Show("Area " + oldArea + " was replaced by " + newArea + " on " + count + " tiles.\nDon't forget to save your map.");
            }
        }

        private void BtnRemoveBlockingClick(object sender, EventArgs e)
        {
            if (this.myTopMap != null)
            {
                // Edits the loaded grid in place through MapFileIO, then re-renders so the
                // thumbnail shows the result.
                MapFileIO.ApplyTileMask(myTopMap,false);
                this.updateMap();
                MessageBox.Show("Blocking tiles removed");
            }
        }

        private void BtnListTexturesClick(object sender, EventArgs e)
        {
            if (this.myTopMap != null)
            {
                string message = "<Error>";
                // Same flow as the area list, but over the secondary codes.
                List<byte> terrains = MapFileIO.CollectSecondaryCodes(myTopMap);
                if (terrains.Count == 0)
                {
                    message = "Current map refers to no texture.";
                }
                else
                {
                    message = "Current map refers to the following textures (refer to terrainInfo for further info): \n";
                    for (int i = 0; i < terrains.Count; i++)
                    {
                        message = message + "- " + terrains[i] + "\n";
                    }
                }
                MessageBox.Show(message);
            }
        }

        private void BtnReplaceTextureClick(object sender, EventArgs e)
        {
            if (this.myTopMap != null)
            {
                byte oldTexture;
                ReplaceDialog dialog = new ReplaceDialog();
                dialog.ShowDialog();
                String oa = dialog.OldValue;
                String na = dialog.NewValue;
                dialog.Dispose();
                // Byte.TryParse rejects empty, negative and above-255 input such as "256", so the
                // grid is untouched unless both values fit in a byte.
                if (!Byte.TryParse(oa, out oldTexture))
                {
					MessageBox.Show("Value to replace is incorrect !");
                    return;
                }
                byte newTexture;
                if (!Byte.TryParse(na, out newTexture))
                {
                    MessageBox.Show("New value is incorrect !");
                    return;
                }

                // Returns the number of tiles changed; as with areas, only Refresh Map or another
                // redraw updates the view.
                int count = MapFileIO.ReplaceSecondaryCode(myTopMap, oldTexture, newTexture);
                MessageBox.Show("Texture " + oldTexture + " was replaced by " + newTexture + " on " + count + " tiles.\nDon't forget to save your map.");
            }
        }

        private void BtnCropMapClick(object sender, EventArgs e)
        {
            if (this.myTopMap != null)
            {
            	// Unlike the replace dialogs, this one's result is checked: only an OK result
            	// reads and validates the coordinates.
            	CropDialog dialog = new CropDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    int oXi, oYi, eXi, eYi;
                    string oX = dialog.GetFromX();
                    string oY = dialog.GetFromY();
                    string eX = dialog.GetToX();
                    string eY = dialog.GetToY();

                    // The four strings are read before disposing, because the early returns below
                    // would otherwise skip disposal.
                    dialog.Dispose();

                    if (!int.TryParse(oX, out oXi))
                    {
                        MessageBox.Show("From X value is incorrect");
                        return;
                    }
                    if (!int.TryParse(eX, out eXi))
                    {
                        MessageBox.Show("To X value is incorrect");
                        return;
                    }
                    if (!int.TryParse(oY, out oYi))
                    {
                        MessageBox.Show("From Y value is incorrect");
                        return;
                    }
                    if (!int.TryParse(eY, out eYi))
                    {
                        MessageBox.Show("To Y value is incorrect");
                        return;
                    }

                    // Both corners must lie inside the grid in tile coordinates; for a 256x256 map
                    // that is 0..255 on each axis.
                    if (oXi < 0 || oXi >= myTopMap.Width || oYi < 0 || oYi >= myTopMap.Height)
                    {
                        MessageBox.Show("Crop origin is out of map");
                        return;
                    }
                    if (eXi < 0 || eXi >= myTopMap.Width || eYi < 0 || eYi >= myTopMap.Height)
                    {
                        MessageBox.Show("Crop end is out of map");
                        return;
                    }
                    // The end must be strictly greater on both axes, so a crop from (10, 10) to
                    // (10, 40) is refused because it has zero width.
                    if (oXi >= eXi || oYi >= eYi)
                    {
                        MessageBox.Show("Crop origin and end are misplaced.");
                        return;
                    }

                    //you reset the images
                    this.myImg = null;
                    // The old bitmaps are released before extraction; the old grid stays
                    // referenced until ExtractTileRegion returns the new one.
                    this.thumbImg = null;
                    this.picMainView.Image = null;
                    this.picThumbNavigator.Image = null;
                    GC.Collect();

                    //you load the new map
                    this.myTopMap = MapFileIO.ExtractTileRegion(myTopMap, oXi, oYi, eXi, eYi);

                    // Renders the cropped grid; the main view stays blank until the next thumbnail
                    // click.
                    this.updateMap();
                    MessageBox.Show("Map Cropped");
                }
                else dialog.Dispose();
            }
        }

        private void BtnDonateClick(object sender, EventArgs e)
        {
            string donationLink = "http://velvavex.net";
            Process.Start(donationLink);
        }

        /// <summary>
        /// Free the components attached to this form.
        /// </summary>
        /// <param name="disposing">True to release the designer components.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && components != null) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// This method contains the code generated by the WinForms Designer
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.picThumbNavigator = new PictureBox();
            this.picMainView = new PictureBox();
            this.btnLoadImage = new Button();
            this.trbZoomFactor = new TrackBar();
            this.panel1 = new Panel();
            this.checkDisplaySafeZone = new CheckBox();
            this.checkDisplayHeight = new CheckBox();
            this.checkDisplayBlock = new CheckBox();
            this.checkDisplaySeaLand = new CheckBox();
            this.button3 = new Button();
            this.labelSectionSizeValue = new Label();
            this.labelMapSizeValue = new Label();
            this.btnSave = new Button();
            this.btnSaveAtr = new Button();
            this.btnSaveMap = new Button();
            this.panel2 = new Panel();
            this.button10 = new Button();
            this.button8 = new Button();
            this.button7 = new Button();
            this.button6 = new Button();
            this.button5 = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.button9 = new Button();
            this.donate = new Button();
            ((ISupportInitialize)(this.picThumbNavigator)).BeginInit();
            ((ISupportInitialize)(this.picMainView)).BeginInit();
            this.trbZoomFactor.BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            this.picThumbNavigator.BackColor = Color.White;
            this.picThumbNavigator.BorderStyle = BorderStyle.FixedSingle;
            this.picThumbNavigator.Cursor = Cursors.Cross;
            this.picThumbNavigator.Location = new Point(513, 12);
            this.picThumbNavigator.Name = "picThumbNavigator";
            this.picThumbNavigator.Size = new Size(146, 120);
            this.picThumbNavigator.TabIndex = 0;
            this.picThumbNavigator.TabStop = false;
            this.picThumbNavigator.MouseMove += new MouseEventHandler(this.PicThumbNavigatorMouseMove);
            this.picThumbNavigator.MouseClick += new MouseEventHandler(this.PicThumbNavigatorMouseClick);
            this.picMainView.BackColor = Color.White;
            this.picMainView.BorderStyle = BorderStyle.FixedSingle;
            this.picMainView.Location = new Point(12, 12);
            this.picMainView.Name = "picMainView";
            this.picMainView.Size = new Size(495, 443);
            this.picMainView.TabIndex = 1;
            this.picMainView.TabStop = false;
            this.btnLoadImage.Location = new Point(12, 464);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new Size(66, 23);
            this.btnLoadImage.TabIndex = 2;
            this.btnLoadImage.Text = "Load Map";
            this.btnLoadImage.UseVisualStyleBackColor = true;
            this.btnLoadImage.Click += new EventHandler(this.BtnLoadImageClick);
            this.trbZoomFactor.LargeChange = 50;
            this.trbZoomFactor.Location = new Point(513, 138);
            this.trbZoomFactor.Maximum = 20;
            this.trbZoomFactor.Minimum = 1;
            this.trbZoomFactor.Name = "trbZoomFactor";
            this.trbZoomFactor.Size = new Size(146, 42);
            this.trbZoomFactor.TabIndex = 3;
            this.trbZoomFactor.TickFrequency = 5;
            this.trbZoomFactor.Value = 10;
            this.trbZoomFactor.ValueChanged += new EventHandler(this.TrbZoomFactorValueChanged);
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.checkDisplaySafeZone);
            this.panel1.Controls.Add(this.checkDisplayHeight);
            this.panel1.Controls.Add(this.checkDisplayBlock);
            this.panel1.Controls.Add(this.checkDisplaySeaLand);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.labelSectionSizeValue);
            this.panel1.Controls.Add(this.labelMapSizeValue);
            this.panel1.Location = new Point(513, 177);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(146, 130);
            this.panel1.TabIndex = 6;
            this.checkDisplaySafeZone.AutoSize = true;
            this.checkDisplaySafeZone.Enabled = false;
            this.checkDisplaySafeZone.Location = new Point(3, 75);
            this.checkDisplaySafeZone.Name = "checkDisplaySafe";
            this.checkDisplaySafeZone.Size = new Size(113, 17);
            this.checkDisplaySafeZone.TabIndex = 13;
            this.checkDisplaySafeZone.Text = "Display Safe Zone";
            this.checkDisplaySafeZone.UseVisualStyleBackColor = true;
            this.checkDisplayHeight.AutoSize = true;
            this.checkDisplayHeight.Checked = true;
            this.checkDisplayHeight.CheckState = CheckState.Checked;
            this.checkDisplayHeight.Location = new Point(3, 52);
            this.checkDisplayHeight.Name = "checkDisplayHeight";
            this.checkDisplayHeight.Size = new Size(94, 17);
            this.checkDisplayHeight.TabIndex = 12;
            this.checkDisplayHeight.Text = "Display Height";
            this.checkDisplayHeight.UseVisualStyleBackColor = true;
            this.checkDisplayBlock.AutoSize = true;
            this.checkDisplayBlock.Checked = true;
            this.checkDisplayBlock.CheckState = CheckState.Checked;
            this.checkDisplayBlock.Location = new Point(3, 29);
            this.checkDisplayBlock.Name = "checkDisplayBlock";
            this.checkDisplayBlock.Size = new Size(104, 17);
            this.checkDisplayBlock.TabIndex = 11;
            this.checkDisplayBlock.Text = "Display Blocking";
            this.checkDisplayBlock.UseVisualStyleBackColor = true;
            this.checkDisplaySeaLand.AutoSize = true;
            this.checkDisplaySeaLand.Checked = true;
            this.checkDisplaySeaLand.CheckState = CheckState.Checked;
            this.checkDisplaySeaLand.Location = new Point(3, 6);
            this.checkDisplaySeaLand.Name = "checkDisplaySeaLand";
            this.checkDisplaySeaLand.Size = new Size(111, 17);
            this.checkDisplaySeaLand.TabIndex = 10;
            this.checkDisplaySeaLand.Text = "Display Sea/Land";
            this.checkDisplaySeaLand.UseVisualStyleBackColor = true;
            this.button3.Location = new Point(17, 98);
            this.button3.Name = "button3";
            this.button3.Size = new Size(111, 23);
            this.button3.TabIndex = 9;
            this.button3.Text = "Refresh Map";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.BtnRefreshMapClick);
            this.labelSectionSizeValue.AutoSize = true;
            this.labelSectionSizeValue.Location = new Point(63, 18);
            this.labelSectionSizeValue.Name = "labelSectionSizeValue";
            this.labelSectionSizeValue.Size = new Size(0, 13);
            this.labelSectionSizeValue.TabIndex = 5;
            this.labelMapSizeValue.AutoSize = true;
            this.labelMapSizeValue.Location = new Point(63, 5);
            this.labelMapSizeValue.Name = "labelMapSizeValue";
            this.labelMapSizeValue.Size = new Size(0, 13);
            this.labelMapSizeValue.TabIndex = 4;
            this.btnSave.Location = new Point(84, 464);
            this.btnSave.Name = "button1";
            this.btnSave.Size = new Size(76, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save Blk file";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.BtnSaveClick);
            this.btnSaveAtr.Location = new Point(166, 464);
            this.btnSaveAtr.Name = "button2";
            this.btnSaveAtr.Size = new Size(77, 23);
            this.btnSaveAtr.TabIndex = 8;
            this.btnSaveAtr.Text = "Save Atr  file";
            this.btnSaveAtr.UseVisualStyleBackColor = true;
            this.btnSaveAtr.Click += new EventHandler(this.BtnSaveAtrClick);
            this.btnSaveMap.Location = new Point(249, 464);
            this.btnSaveMap.Name = "button4";
            this.btnSaveMap.Size = new Size(84, 23);
            this.btnSaveMap.TabIndex = 9;
            this.btnSaveMap.Text = "Save Map  file";
            this.btnSaveMap.UseVisualStyleBackColor = true;
            this.btnSaveMap.Click += new EventHandler(this.BtnSaveMapClick);
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.button10);
            this.panel2.Controls.Add(this.button8);
            this.panel2.Controls.Add(this.button7);
            this.panel2.Controls.Add(this.button6);
            this.panel2.Controls.Add(this.button5);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Location = new Point(513, 313);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(146, 174);
            this.panel2.TabIndex = 10;
            this.button10.Location = new Point(17, 143);
            this.button10.Name = "button10";
            this.button10.Size = new Size(111, 23);
            this.button10.TabIndex = 14;
            this.button10.Text = "Remove blocking";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new EventHandler(this.BtnRemoveBlockingClick);
            this.button8.Location = new Point(17, 104);
            this.button8.Name = "button8";
            this.button8.Size = new Size(111, 23);
            this.button8.TabIndex = 13;
            this.button8.Text = "Replace Texture";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.BtnReplaceTextureClick);
            this.button7.Location = new Point(17, 75);
            this.button7.Name = "button7";
            this.button7.Size = new Size(111, 23);
            this.button7.TabIndex = 12;
            this.button7.Text = "List refered textures";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new EventHandler(this.BtnListTexturesClick);
            this.button6.Location = new Point(17, 37);
            this.button6.Name = "button6";
            this.button6.Size = new Size(111, 23);
            this.button6.TabIndex = 11;
            this.button6.Text = "Replace area";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new EventHandler(this.BtnReplaceAreaClick);
            this.button5.Location = new Point(17, 8);
            this.button5.Name = "button5";
            this.button5.Size = new Size(111, 23);
            this.button5.TabIndex = 10;
            this.button5.Text = "List refered areas";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.BtnListAreasClick);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(63, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 13);
            this.label1.TabIndex = 5;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(63, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0, 13);
            this.label2.TabIndex = 4;
            this.button9.Location = new Point(339, 464);
            this.button9.Name = "button9";
            this.button9.Size = new Size(75, 23);
            this.button9.TabIndex = 11;
            this.button9.Text = "Crop Map";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new EventHandler(this.BtnCropMapClick);
            this.donate.Location = new Point(432, 464);
            this.donate.Name = "button11";
            this.donate.Size = new Size(75, 23);
            this.donate.TabIndex = 12;
            this.donate.Text = "DONATE";
            this.donate.BackColor = Color.DarkRed;
            this.donate.ForeColor = Color.White;
            this.donate.Click += new EventHandler(this.BtnDonateClick);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(671, 496);
            this.Controls.Add(this.donate);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btnSaveMap);
            this.Controls.Add(this.btnSaveAtr);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.trbZoomFactor);
            this.Controls.Add(this.btnLoadImage);
            this.Controls.Add(this.picMainView);
            this.Controls.Add(this.picThumbNavigator);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Top Map Reader - By [ JDoe ] for [ velvavex.net ] ";
            ((ISupportInitialize)(this.picThumbNavigator)).EndInit();
            ((ISupportInitialize)(this.picMainView)).EndInit();
            this.trbZoomFactor.EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.Load += new EventHandler(this.MapViewer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void TrbZoomFactorValueChanged(object sender, EventArgs e)
		{
			// The track bar range of 1..20 gives factors from 0.1 to 2.0; nothing is redrawn here,
			// and the new factor is read on the next thumbnail move or click.
			this.zoomFactor = this.trbZoomFactor.Value/10.0;
		}
		
		/// <summary>
		/// Copies the part of myImg centred on the clicked thumbnail point into the main view; the
		/// source area is the view size times zoomFactor, so a factor below 1 enlarges the map and
		/// a factor above 1 shrinks it.
		/// </summary>
		private void setNavigationRectangle(MouseEventArgs e)
		{
		    //the fullImage file can be smaller than the image displayed on this panel.
			float screenBasedXClickScale = (float)e.X / this.picThumbNavigator.Width;
			// The click becomes a fraction of the thumbnail size, so it scales onto myImg whatever
			// the size ratio between the two.
			float screenBasedYClickScale = (float)e.Y / this.picThumbNavigator.Height;
			
		    //correcting a round problem	    
		    int zoomedXView = (int) Math.Floor(picMainView.Width * this.zoomFactor);
			// At zoom 1.0 the source area is 495x443, the same as the view; at 0.5 it is 247x221
			// and is stretched to fill the view.
			int zoomedYView = (int) Math.Floor(picMainView.Height * this.zoomFactor);
            //computing new (upper left) coords to center navigation view on the clicking coords.	
   			int xStart = (int)(myImg.Width * screenBasedXClickScale) - zoomedXView / 2;
            // Clamping keeps the source area inside myImg. On a 1024x1024 render at zoom 1.0, a
            // click at (73, 60) in the 146x120 thumbnail gives fractions of 0.5, so xStart = 512 -
            // 247 = 265 and yStart = 512 - 221 = 291, both within range.
            if (xStart < 0) { xStart = 0; }
            else if (xStart > myImg.Width - zoomedXView)
			{
				xStart = myImg.Width - zoomedXView;
			}
			
			int yStart = (int)(myImg.Height * screenBasedYClickScale) - zoomedYView / 2;
			if (yStart < 0)
			{
				yStart = 0;
			}
			else if (yStart > myImg.Height - zoomedYView)
			{
				yStart = myImg.Height - zoomedYView;
			}
			
			// Drawn at the view size, so the stretching box shows it unscaled.
			Bitmap temp = new Bitmap(picMainView.Width, picMainView.Height, PixelFormat.Format24bppRgb);
			Graphics tempGraph = Graphics.FromImage(temp);

		    // Clearing first fills any part of the view that the source area does not cover.
		    tempGraph.Clear(this.backGroundColor);
            tempGraph.DrawImage(myImg, 
                                new Rectangle(0,0,picMainView.Width, picMainView.Height),
                                new Rectangle(xStart, yStart, zoomedXView, zoomedYView),
                                GraphicsUnit.Pixel);
			
            // The new image is assigned before the old one is disposed, so the box never holds a
            // disposed bitmap.
            Image previous = picMainView.Image;
            picMainView.Image = temp;
            if (previous != null) previous.Dispose();
			tempGraph.Dispose();
			picMainView.Refresh();
		}

		/// <summary>
		/// Redraws the thumbnail with a yellow outline of the region a click at this point would
		/// copy into the main view.
		/// </summary>
		private void moveNavigationRectangle(MouseEventArgs e)
		{
		    	//resetting the image, releasing the previous outlined copy
			Image previous = picThumbNavigator.Image;
			// Each move starts from a fresh copy of the clean thumbnail, so only the latest
			// outline is shown.
			picThumbNavigator.Image = new Bitmap(thumbImg);
			// After drawInfo the box holds thumbImg itself, which must survive as the template;
			// any later copy is disposed.
			if (previous != thumbImg) previous.Dispose();

            //correcting a round problem	    
		    int zoomedX = (int)Math.Floor(picMainView.Width * this.zoomFactor * picThumbNavigator.Width / myImg.Width);
			// The outline is the main view's source area (its size times the zoom) scaled down to
			// the thumbnail: at 0.5 a 495x443 view over a 512x512 map image gives a 146x120
			// thumbnail a 70x51 outline.
			int zoomedY = (int)Math.Floor(picMainView.Height * this.zoomFactor * picThumbNavigator.Height / myImg.Height);
            //setting the upper left coords of the view
            int xStart = e.X - zoomedX / 2;
            // The outline is centred on the cursor, then clamped into the thumbnail in the same
            // way the main view's source area is clamped.
            int yStart = e.Y - zoomedY / 2;
            if (xStart < 0) 
            { xStart = 0; }
            else if (xStart > picThumbNavigator.Width - zoomedX)
			{
				xStart = picThumbNavigator.Width - zoomedX;
			}
			
			if (yStart < 0)
			{
				yStart = 0;
			}
			else if (yStart > picThumbNavigator.Height - zoomedY)
			{
				yStart = picThumbNavigator.Height - zoomedY;
			}

            //thumbnail preperation
			this.picThumbNavigator.SuspendLayout();
            Graphics tempGraph = Graphics.FromImage(picThumbNavigator.Image);
            // A 1-pixel pen draws a rectangle one pixel wider and taller than its size, so the +1
            // offset and -2 size keep the outline within xStart..xStart+zoomedX-1.
            tempGraph.DrawRectangle(Pens.Yellow, xStart + 1, yStart + 1, zoomedX -2, zoomedY - 2);
   		    tempGraph.Dispose();      
			
			//setting new requiered informations
   			this.picThumbNavigator.ResumeLayout();
            // Repaints at once rather than waiting for the next paint message.
            this.picThumbNavigator.Refresh();
		}

        
		#region 
		void PicThumbNavigatorMouseMove(object sender, MouseEventArgs e)
		{
		    // Nothing is drawn before a map has been rendered into the thumbnail.
		    if(this.picThumbNavigator.Image != null )
		    {
		        this.moveNavigationRectangle(e);
		    }
		}
		
		void PicThumbNavigatorMouseClick(object sender, MouseEventArgs e)
		{
		    if(this.picThumbNavigator.Image != null )
		    {
		        // Only drawInfo sets a thumbnail image, and it does so only after myImg exists, so
		        // myImg is non-null here.
		        this.setNavigationRectangle(e);
		    }
		}
		#endregion
		
		
		void MapViewer_Load(object sender, EventArgs e)
		{
            // Shown modally while the form loads, so the main window waits until the splash
            // closes.
            SplashForm load = new SplashForm();
            load.ShowDialog();
		}

	    #region
        /// <summary>
		/// This method update states and displays a new map.
		/// </summary>
		private void updateMap()
		{
		    if (this.myTopMap != null) 
		    {
		        // The safe-zone checkbox is disabled in the designer and starts unchecked, so the
		        // user cannot turn that flag on.
		        myImg = MapFileIO.RenderMapBitmap(myTopMap,
		                                        this.checkDisplaySeaLand.Checked,
		                                        this.checkDisplayBlock.Checked,
		                                        this.checkDisplayHeight.Checked,
		                                        this.checkDisplaySafeZone.Checked);
                // drawInfo builds only the thumbnail; the main view keeps its previous picture
                // until the next click.
                drawInfo();
				        
		    }
		}
		
		private void drawInfo()
		{
            //resetting picture backgrounds to avoid false background color.    
            picThumbNavigator.BackColor = this.backGroundColor;
            // Both boxes go back to the colour captured at start-up before a new image is shown.
            picMainView.BackColor = this.backGroundColor;
			
		    if (this.myImg != null)
		    {
                // Scales the whole render to the thumbnail box size, each axis separately, so the
                // thumbnail and the map can differ in aspect ratio.
                this.thumbImg = new Bitmap(this.myImg, picThumbNavigator.Size);
		        this.picThumbNavigator.Image = thumbImg;
		    }
		}
        #endregion

	}
}
