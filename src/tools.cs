/*
 * Provides a tool window that edits a shared TileManager and tells its owner form when the map
 * must be redrawn. Tileset images are shown one per tab, with a tile grid drawn over each. Left
 * and right clicks on a tab pick the primary and secondary tiles, which the two selection panels
 * then preview. The Layers tab adds or removes layers 2 and 3, picks the active layer and sets
 * layer alpha, and a PropertyGrid edits the manager directly. The form keeps no map data of its
 * own: it writes to tileManager and raises its public events for the owner to act on.
 * setTileManager must be called before any handler that reads tileManager, and setBeginningPos
 * needs Owner to be set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tile_Editor
{
    public class Tools : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip ToolsStrip;
        private System.Windows.Forms.TabControl ToolTabs;
        private System.Windows.Forms.TabPage ToolTab;
        private System.Windows.Forms.TabPage PropertiesTab;
        private System.Windows.Forms.ToolStripButton ToolImport;
        private System.Windows.Forms.ToolStripButton ToolExport;
        private System.Windows.Forms.GroupBox ToolsGroup;
        private System.Windows.Forms.GroupBox TextureGroup;
        private System.Windows.Forms.RadioButton EraseButton;
        private System.Windows.Forms.RadioButton BrushButton;
        private System.Windows.Forms.RadioButton PencilButton;
        private System.Windows.Forms.TabControl TileTabs;
        private System.Windows.Forms.GroupBox CurrentSelGroup;
        private GraphicsPanel CurrentSelPanel;
        private System.Windows.Forms.GroupBox SecondarySelGroup;
        private GraphicsPanel SecSelPanel;
        private System.Windows.Forms.PropertyGrid TileMapProperties;
        private System.Windows.Forms.TabPage LayerTab;
        private System.Windows.Forms.GroupBox ThirdLayerGroup;
        private System.Windows.Forms.GroupBox SecondLayerGroup;
        private System.Windows.Forms.GroupBox FirstLayerGroup;
        private System.Windows.Forms.Label Layer1TransLabel;
        private System.Windows.Forms.Button Layer1VisibleButton;
        private System.Windows.Forms.TrackBar Layer1TransSlider;
        private System.Windows.Forms.Label Layer3TransLabel;
        private System.Windows.Forms.Button Layer3VisibleButton;
        private System.Windows.Forms.TrackBar Layer3TransSlider;
        private System.Windows.Forms.Label Layer2transLabel;
        private System.Windows.Forms.Button Layer2VisibleButton;
        private System.Windows.Forms.TrackBar Layer2TransSlider;
        private System.Windows.Forms.RadioButton Layer3Radio;
        private System.Windows.Forms.Label Layer3Labelsel;
        private System.Windows.Forms.RadioButton Layer2Radio;
        private System.Windows.Forms.Label Layer2LabelSel;
        private System.Windows.Forms.RadioButton Layer1Radio;
        private System.Windows.Forms.Label Layer1LabelSel;
        private System.Windows.Forms.Button Add3rdLayerButton;
        private System.Windows.Forms.Label AddLayer3Label;
        private System.Windows.Forms.Button Add2ndLayerButton;
        private System.Windows.Forms.Label AddLayer2Label;
        private System.Windows.Forms.Button Add1stLayerButton;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label AddLayer1Label;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ToolCollisionToggle;

        /// <summary>
        /// Each of these events is raised with this form as sender and EventArgs.Empty. Each raise
        /// is skipped when nothing is subscribed.
        /// </summary>
        public event EventHandler PencilButtonClicked;
        public event EventHandler BrushButtonClicked;
        public event EventHandler EraseButtonClicked;
        public event EventHandler ToggleCollisionClicked;
        /// <summary>
        /// Raised after any change that alters how the map draws: an import, a property edit, a
        /// layer selection, adding or removing a layer, or moving an alpha slider.
        /// </summary>
        public event EventHandler InvalidateTileMap;

        /// <summary>
        /// Stays null until setTileManager runs; every handler below that reads it dereferences it
        /// without a check.
        /// </summary>
        TileManager tileManager;

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-control components; child controls are
            // released by base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tool radio buttons hook CheckedChanged rather than Click. Because they share
        /// ToolsGroup, WinForms unchecks the previous one automatically, so a switch from Pencil to
        /// Brush raises both PencilButtonClicked and BrushButtonClicked. The layer sliders run from
        /// 0 to 20; layers 2 and 3 start at 20.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tools));
            this.ToolsStrip = new System.Windows.Forms.ToolStrip();
            this.ToolImport = new System.Windows.Forms.ToolStripButton();
            this.ToolExport = new System.Windows.Forms.ToolStripButton();
            this.ToolTabs = new System.Windows.Forms.TabControl();
            this.ToolTab = new System.Windows.Forms.TabPage();
            this.SecondarySelGroup = new System.Windows.Forms.GroupBox();
            this.SecSelPanel = new GraphicsPanel();
            this.CurrentSelGroup = new System.Windows.Forms.GroupBox();
            this.CurrentSelPanel = new GraphicsPanel();
            this.TextureGroup = new System.Windows.Forms.GroupBox();
            this.TileTabs = new System.Windows.Forms.TabControl();
            this.ToolsGroup = new System.Windows.Forms.GroupBox();
            this.EraseButton = new System.Windows.Forms.RadioButton();
            this.BrushButton = new System.Windows.Forms.RadioButton();
            this.PencilButton = new System.Windows.Forms.RadioButton();
            this.LayerTab = new System.Windows.Forms.TabPage();
            this.ThirdLayerGroup = new System.Windows.Forms.GroupBox();
            this.Add3rdLayerButton = new System.Windows.Forms.Button();
            this.Layer3Radio = new System.Windows.Forms.RadioButton();
            this.AddLayer3Label = new System.Windows.Forms.Label();
            this.Layer3Labelsel = new System.Windows.Forms.Label();
            this.Layer3TransLabel = new System.Windows.Forms.Label();
            this.Layer3VisibleButton = new System.Windows.Forms.Button();
            this.Layer3TransSlider = new System.Windows.Forms.TrackBar();
            this.SecondLayerGroup = new System.Windows.Forms.GroupBox();
            this.Add2ndLayerButton = new System.Windows.Forms.Button();
            this.Layer2Radio = new System.Windows.Forms.RadioButton();
            this.AddLayer2Label = new System.Windows.Forms.Label();
            this.Layer2LabelSel = new System.Windows.Forms.Label();
            this.Layer2transLabel = new System.Windows.Forms.Label();
            this.Layer2VisibleButton = new System.Windows.Forms.Button();
            this.Layer2TransSlider = new System.Windows.Forms.TrackBar();
            this.FirstLayerGroup = new System.Windows.Forms.GroupBox();
            this.Add1stLayerButton = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.Layer1Radio = new System.Windows.Forms.RadioButton();
            this.AddLayer1Label = new System.Windows.Forms.Label();
            this.Layer1LabelSel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Layer1TransLabel = new System.Windows.Forms.Label();
            this.Layer1VisibleButton = new System.Windows.Forms.Button();
            this.Layer1TransSlider = new System.Windows.Forms.TrackBar();
            this.PropertiesTab = new System.Windows.Forms.TabPage();
            this.TileMapProperties = new System.Windows.Forms.PropertyGrid();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolCollisionToggle = new System.Windows.Forms.ToolStripButton();
            this.ToolsStrip.SuspendLayout();
            this.ToolTabs.SuspendLayout();
            this.ToolTab.SuspendLayout();
            this.SecondarySelGroup.SuspendLayout();
            this.CurrentSelGroup.SuspendLayout();
            this.TextureGroup.SuspendLayout();
            this.ToolsGroup.SuspendLayout();
            this.LayerTab.SuspendLayout();
            this.ThirdLayerGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Layer3TransSlider)).BeginInit();
            this.SecondLayerGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Layer2TransSlider)).BeginInit();
            this.FirstLayerGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Layer1TransSlider)).BeginInit();
            this.PropertiesTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolsStrip
            // 
            this.ToolsStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolImport,
            this.ToolExport,
            this.toolStripSeparator1,
            this.ToolCollisionToggle});
            this.ToolsStrip.Location = new System.Drawing.Point(0, 0);
            this.ToolsStrip.Name = "ToolsStrip";
            this.ToolsStrip.Size = new System.Drawing.Size(460, 25);
            this.ToolsStrip.TabIndex = 0;
            this.ToolsStrip.Text = "toolStrip1";
            // 
            // ToolImport
            // 
            this.ToolImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolImport.Image = global::Tile_Editor.Properties.Resources.importfile;
            this.ToolImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolImport.Name = "ToolImport";
            this.ToolImport.Size = new System.Drawing.Size(23, 22);
            this.ToolImport.Text = "ToolImport";
            this.ToolImport.ToolTipText = "Import tile set";
            this.ToolImport.Click += new System.EventHandler(this.ToolImport_Click);
            // 
            // ToolExport
            // 
            this.ToolExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolExport.Enabled = false;
            this.ToolExport.Image = global::Tile_Editor.Properties.Resources.exportfile;
            this.ToolExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolExport.Name = "ToolExport";
            this.ToolExport.Size = new System.Drawing.Size(23, 22);
            this.ToolExport.Text = "ToolExport";
            this.ToolExport.Visible = false;
            // 
            // ToolTabs
            // 
            this.ToolTabs.Controls.Add(this.ToolTab);
            this.ToolTabs.Controls.Add(this.LayerTab);
            this.ToolTabs.Controls.Add(this.PropertiesTab);
            this.ToolTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ToolTabs.Location = new System.Drawing.Point(0, 25);
            this.ToolTabs.Name = "ToolTabs";
            this.ToolTabs.SelectedIndex = 0;
            this.ToolTabs.Size = new System.Drawing.Size(460, 735);
            this.ToolTabs.TabIndex = 1;
            // 
            // ToolTab
            // 
            this.ToolTab.Controls.Add(this.SecondarySelGroup);
            this.ToolTab.Controls.Add(this.CurrentSelGroup);
            this.ToolTab.Controls.Add(this.TextureGroup);
            this.ToolTab.Controls.Add(this.ToolsGroup);
            this.ToolTab.Location = new System.Drawing.Point(4, 25);
            this.ToolTab.Name = "ToolTab";
            this.ToolTab.Padding = new System.Windows.Forms.Padding(3);
            this.ToolTab.Size = new System.Drawing.Size(452, 706);
            this.ToolTab.TabIndex = 0;
            this.ToolTab.Text = "Tools/Textures";
            this.ToolTab.UseVisualStyleBackColor = true;
            // 
            // SecondarySelGroup
            // 
            this.SecondarySelGroup.Controls.Add(this.SecSelPanel);
            this.SecondarySelGroup.Location = new System.Drawing.Point(245, 97);
            this.SecondarySelGroup.Name = "SecondarySelGroup";
            this.SecondarySelGroup.Size = new System.Drawing.Size(192, 127);
            this.SecondarySelGroup.TabIndex = 4;
            this.SecondarySelGroup.TabStop = false;
            this.SecondarySelGroup.Text = "Secondary Selection";
            // 
            // SecSelPanel
            // 
            this.SecSelPanel.Location = new System.Drawing.Point(7, 22);
            this.SecSelPanel.Name = "SecSelPanel";
            this.SecSelPanel.Size = new System.Drawing.Size(177, 100);
            this.SecSelPanel.TabIndex = 0;
            this.SecSelPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SelectionPanel_Paint);
            // 
            // CurrentSelGroup
            // 
            this.CurrentSelGroup.Controls.Add(this.CurrentSelPanel);
            this.CurrentSelGroup.Location = new System.Drawing.Point(13, 97);
            this.CurrentSelGroup.Name = "CurrentSelGroup";
            this.CurrentSelGroup.Size = new System.Drawing.Size(192, 127);
            this.CurrentSelGroup.TabIndex = 4;
            this.CurrentSelGroup.TabStop = false;
            this.CurrentSelGroup.Text = "Current Selection";
            // 
            // CurrentSelPanel
            // 
            this.CurrentSelPanel.Location = new System.Drawing.Point(7, 22);
            this.CurrentSelPanel.Name = "CurrentSelPanel";
            this.CurrentSelPanel.Size = new System.Drawing.Size(177, 100);
            this.CurrentSelPanel.TabIndex = 0;
            this.CurrentSelPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SelectionPanel_Paint);
            // 
            // TextureGroup
            // 
            this.TextureGroup.AutoSize = true;
            this.TextureGroup.Controls.Add(this.TileTabs);
            this.TextureGroup.Location = new System.Drawing.Point(6, 232);
            this.TextureGroup.Name = "TextureGroup";
            this.TextureGroup.Size = new System.Drawing.Size(438, 450);
            this.TextureGroup.TabIndex = 3;
            this.TextureGroup.TabStop = false;
            this.TextureGroup.Text = "Textures";
            // 
            // TileTabs
            // 
            this.TileTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TileTabs.Location = new System.Drawing.Point(3, 18);
            this.TileTabs.Name = "TileTabs";
            this.TileTabs.SelectedIndex = 0;
            this.TileTabs.Size = new System.Drawing.Size(432, 429);
            this.TileTabs.TabIndex = 0;
            this.TileTabs.SelectedIndexChanged += new System.EventHandler(this.TileTabs_SelectedIndexChanged);
            this.TileTabs.TabIndexChanged += new System.EventHandler(this.TileTabs_TabIndexChanged);
            // 
            // ToolsGroup
            // 
            this.ToolsGroup.Controls.Add(this.EraseButton);
            this.ToolsGroup.Controls.Add(this.BrushButton);
            this.ToolsGroup.Controls.Add(this.PencilButton);
            this.ToolsGroup.Location = new System.Drawing.Point(6, 6);
            this.ToolsGroup.Name = "ToolsGroup";
            this.ToolsGroup.Size = new System.Drawing.Size(438, 84);
            this.ToolsGroup.TabIndex = 2;
            this.ToolsGroup.TabStop = false;
            this.ToolsGroup.Text = "Tile Painting Tools";
            // 
            // EraseButton
            // 
            this.EraseButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.EraseButton.AutoSize = true;
            this.EraseButton.Image = global::Tile_Editor.Properties.Resources.deleteBIG;
            this.EraseButton.Location = new System.Drawing.Point(378, 20);
            this.EraseButton.Name = "EraseButton";
            this.EraseButton.Size = new System.Drawing.Size(54, 54);
            this.EraseButton.TabIndex = 2;
            this.EraseButton.TabStop = true;
            this.EraseButton.UseVisualStyleBackColor = true;
            this.EraseButton.CheckedChanged += new System.EventHandler(this.EraseButton_Click);
            // 
            // BrushButton
            // 
            this.BrushButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.BrushButton.AutoSize = true;
            this.BrushButton.Image = global::Tile_Editor.Properties.Resources.brushBIG;
            this.BrushButton.Location = new System.Drawing.Point(66, 20);
            this.BrushButton.Name = "BrushButton";
            this.BrushButton.Size = new System.Drawing.Size(54, 54);
            this.BrushButton.TabIndex = 2;
            this.BrushButton.TabStop = true;
            this.BrushButton.UseVisualStyleBackColor = true;
            this.BrushButton.CheckedChanged += new System.EventHandler(this.BrushButton_Click);
            // 
            // PencilButton
            // 
            this.PencilButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.PencilButton.AutoSize = true;
            this.PencilButton.Image = global::Tile_Editor.Properties.Resources.selectBIG;
            this.PencilButton.Location = new System.Drawing.Point(6, 21);
            this.PencilButton.Name = "PencilButton";
            this.PencilButton.Size = new System.Drawing.Size(54, 54);
            this.PencilButton.TabIndex = 2;
            this.PencilButton.TabStop = true;
            this.PencilButton.UseVisualStyleBackColor = true;
            this.PencilButton.CheckedChanged += new System.EventHandler(this.PencilButton_Click);
            // 
            // LayerTab
            // 
            this.LayerTab.Controls.Add(this.ThirdLayerGroup);
            this.LayerTab.Controls.Add(this.SecondLayerGroup);
            this.LayerTab.Controls.Add(this.FirstLayerGroup);
            this.LayerTab.Location = new System.Drawing.Point(4, 25);
            this.LayerTab.Name = "LayerTab";
            this.LayerTab.Padding = new System.Windows.Forms.Padding(3);
            this.LayerTab.Size = new System.Drawing.Size(452, 706);
            this.LayerTab.TabIndex = 2;
            this.LayerTab.Text = "Layers";
            this.LayerTab.UseVisualStyleBackColor = true;
            // 
            // ThirdLayerGroup
            // 
            this.ThirdLayerGroup.Controls.Add(this.Add3rdLayerButton);
            this.ThirdLayerGroup.Controls.Add(this.Layer3Radio);
            this.ThirdLayerGroup.Controls.Add(this.AddLayer3Label);
            this.ThirdLayerGroup.Controls.Add(this.Layer3Labelsel);
            this.ThirdLayerGroup.Controls.Add(this.Layer3TransLabel);
            this.ThirdLayerGroup.Controls.Add(this.Layer3VisibleButton);
            this.ThirdLayerGroup.Controls.Add(this.Layer3TransSlider);
            this.ThirdLayerGroup.Location = new System.Drawing.Point(9, 219);
            this.ThirdLayerGroup.Name = "ThirdLayerGroup";
            this.ThirdLayerGroup.Size = new System.Drawing.Size(435, 100);
            this.ThirdLayerGroup.TabIndex = 0;
            this.ThirdLayerGroup.TabStop = false;
            this.ThirdLayerGroup.Text = "3rd Layer";
            // 
            // Add3rdLayerButton
            // 
            this.Add3rdLayerButton.Enabled = false;
            this.Add3rdLayerButton.Image = global::Tile_Editor.Properties.Resources.plus;
            this.Add3rdLayerButton.Location = new System.Drawing.Point(18, 56);
            this.Add3rdLayerButton.Name = "Add3rdLayerButton";
            this.Add3rdLayerButton.Size = new System.Drawing.Size(38, 38);
            this.Add3rdLayerButton.TabIndex = 13;
            this.Add3rdLayerButton.UseVisualStyleBackColor = true;
            // 
            // Layer3Radio
            // 
            this.Layer3Radio.Appearance = System.Windows.Forms.Appearance.Button;
            this.Layer3Radio.AutoSize = true;
            this.Layer3Radio.Enabled = false;
            this.Layer3Radio.Image = global::Tile_Editor.Properties.Resources.checkboxunchecked;
            this.Layer3Radio.Location = new System.Drawing.Point(370, 56);
            this.Layer3Radio.Name = "Layer3Radio";
            this.Layer3Radio.Size = new System.Drawing.Size(38, 38);
            this.Layer3Radio.TabIndex = 10;
            this.Layer3Radio.TabStop = true;
            this.Layer3Radio.UseVisualStyleBackColor = true;
            // 
            // AddLayer3Label
            // 
            this.AddLayer3Label.AutoSize = true;
            this.AddLayer3Label.Enabled = false;
            this.AddLayer3Label.Location = new System.Drawing.Point(6, 36);
            this.AddLayer3Label.Name = "AddLayer3Label";
            this.AddLayer3Label.Size = new System.Drawing.Size(73, 17);
            this.AddLayer3Label.TabIndex = 12;
            this.AddLayer3Label.Text = "Add Layer";
            // 
            // Layer3Labelsel
            // 
            this.Layer3Labelsel.AutoSize = true;
            this.Layer3Labelsel.Enabled = false;
            this.Layer3Labelsel.Location = new System.Drawing.Point(357, 36);
            this.Layer3Labelsel.Name = "Layer3Labelsel";
            this.Layer3Labelsel.Size = new System.Drawing.Size(63, 17);
            this.Layer3Labelsel.TabIndex = 12;
            this.Layer3Labelsel.Text = "Selected";
            // 
            // Layer3TransLabel
            // 
            this.Layer3TransLabel.AutoSize = true;
            this.Layer3TransLabel.Enabled = false;
            this.Layer3TransLabel.Location = new System.Drawing.Point(101, 27);
            this.Layer3TransLabel.Name = "Layer3TransLabel";
            this.Layer3TransLabel.Size = new System.Drawing.Size(112, 17);
            this.Layer3TransLabel.TabIndex = 5;
            this.Layer3TransLabel.Text = "Transparency %";
            // 
            // Layer3VisibleButton
            // 
            this.Layer3VisibleButton.Enabled = false;
            this.Layer3VisibleButton.Image = global::Tile_Editor.Properties.Resources.eye;
            this.Layer3VisibleButton.Location = new System.Drawing.Point(229, 56);
            this.Layer3VisibleButton.Name = "Layer3VisibleButton";
            this.Layer3VisibleButton.Size = new System.Drawing.Size(57, 38);
            this.Layer3VisibleButton.TabIndex = 4;
            this.Layer3VisibleButton.UseVisualStyleBackColor = true;
            // 
            // Layer3TransSlider
            // 
            this.Layer3TransSlider.AutoSize = false;
            this.Layer3TransSlider.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Layer3TransSlider.Enabled = false;
            this.Layer3TransSlider.Location = new System.Drawing.Point(93, 56);
            this.Layer3TransSlider.Maximum = 20;
            this.Layer3TransSlider.Name = "Layer3TransSlider";
            this.Layer3TransSlider.Size = new System.Drawing.Size(130, 38);
            this.Layer3TransSlider.TabIndex = 3;
            this.Layer3TransSlider.Value = 20;
            this.Layer3TransSlider.Scroll += new System.EventHandler(this.Layer3TransSlider_Scroll);
            // 
            // SecondLayerGroup
            // 
            this.SecondLayerGroup.Controls.Add(this.Add2ndLayerButton);
            this.SecondLayerGroup.Controls.Add(this.Layer2Radio);
            this.SecondLayerGroup.Controls.Add(this.AddLayer2Label);
            this.SecondLayerGroup.Controls.Add(this.Layer2LabelSel);
            this.SecondLayerGroup.Controls.Add(this.Layer2transLabel);
            this.SecondLayerGroup.Controls.Add(this.Layer2VisibleButton);
            this.SecondLayerGroup.Controls.Add(this.Layer2TransSlider);
            this.SecondLayerGroup.Location = new System.Drawing.Point(9, 113);
            this.SecondLayerGroup.Name = "SecondLayerGroup";
            this.SecondLayerGroup.Size = new System.Drawing.Size(435, 100);
            this.SecondLayerGroup.TabIndex = 0;
            this.SecondLayerGroup.TabStop = false;
            this.SecondLayerGroup.Text = "2nd Layer";
            // 
            // Add2ndLayerButton
            // 
            this.Add2ndLayerButton.Image = global::Tile_Editor.Properties.Resources.plus;
            this.Add2ndLayerButton.Location = new System.Drawing.Point(18, 56);
            this.Add2ndLayerButton.Name = "Add2ndLayerButton";
            this.Add2ndLayerButton.Size = new System.Drawing.Size(38, 38);
            this.Add2ndLayerButton.TabIndex = 13;
            this.Add2ndLayerButton.UseVisualStyleBackColor = true;
            // 
            // Layer2Radio
            // 
            this.Layer2Radio.Appearance = System.Windows.Forms.Appearance.Button;
            this.Layer2Radio.AutoSize = true;
            this.Layer2Radio.Enabled = false;
            this.Layer2Radio.Image = global::Tile_Editor.Properties.Resources.checkboxunchecked;
            this.Layer2Radio.Location = new System.Drawing.Point(370, 56);
            this.Layer2Radio.Name = "Layer2Radio";
            this.Layer2Radio.Size = new System.Drawing.Size(38, 38);
            this.Layer2Radio.TabIndex = 10;
            this.Layer2Radio.TabStop = true;
            this.Layer2Radio.UseVisualStyleBackColor = true;
            // 
            // AddLayer2Label
            // 
            this.AddLayer2Label.AutoSize = true;
            this.AddLayer2Label.Location = new System.Drawing.Point(6, 36);
            this.AddLayer2Label.Name = "AddLayer2Label";
            this.AddLayer2Label.Size = new System.Drawing.Size(73, 17);
            this.AddLayer2Label.TabIndex = 12;
            this.AddLayer2Label.Text = "Add Layer";
            // 
            // Layer2LabelSel
            // 
            this.Layer2LabelSel.AutoSize = true;
            this.Layer2LabelSel.Enabled = false;
            this.Layer2LabelSel.Location = new System.Drawing.Point(357, 36);
            this.Layer2LabelSel.Name = "Layer2LabelSel";
            this.Layer2LabelSel.Size = new System.Drawing.Size(63, 17);
            this.Layer2LabelSel.TabIndex = 12;
            this.Layer2LabelSel.Text = "Selected";
            // 
            // Layer2transLabel
            // 
            this.Layer2transLabel.Enabled = false;
            this.Layer2transLabel.Location = new System.Drawing.Point(101, 27);
            this.Layer2transLabel.Name = "Layer2transLabel";
            this.Layer2transLabel.Size = new System.Drawing.Size(112, 17);
            this.Layer2transLabel.TabIndex = 5;
            this.Layer2transLabel.Text = "Transparency %";
            // 
            // Layer2VisibleButton
            // 
            this.Layer2VisibleButton.Enabled = false;
            this.Layer2VisibleButton.Image = global::Tile_Editor.Properties.Resources.eye;
            this.Layer2VisibleButton.Location = new System.Drawing.Point(229, 56);
            this.Layer2VisibleButton.Name = "Layer2VisibleButton";
            this.Layer2VisibleButton.Size = new System.Drawing.Size(57, 38);
            this.Layer2VisibleButton.TabIndex = 4;
            this.Layer2VisibleButton.UseVisualStyleBackColor = true;
            // 
            // Layer2TransSlider
            // 
            this.Layer2TransSlider.AutoSize = false;
            this.Layer2TransSlider.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Layer2TransSlider.Enabled = false;
            this.Layer2TransSlider.Location = new System.Drawing.Point(93, 56);
            this.Layer2TransSlider.Maximum = 20;
            this.Layer2TransSlider.Name = "Layer2TransSlider";
            this.Layer2TransSlider.Size = new System.Drawing.Size(130, 38);
            this.Layer2TransSlider.TabIndex = 3;
            this.Layer2TransSlider.Value = 20;
            this.Layer2TransSlider.Scroll += new System.EventHandler(this.Layer2TransSlider_Scroll);
            // 
            // FirstLayerGroup
            // 
            this.FirstLayerGroup.Controls.Add(this.Add1stLayerButton);
            this.FirstLayerGroup.Controls.Add(this.button3);
            this.FirstLayerGroup.Controls.Add(this.Layer1Radio);
            this.FirstLayerGroup.Controls.Add(this.AddLayer1Label);
            this.FirstLayerGroup.Controls.Add(this.Layer1LabelSel);
            this.FirstLayerGroup.Controls.Add(this.label3);
            this.FirstLayerGroup.Controls.Add(this.Layer1TransLabel);
            this.FirstLayerGroup.Controls.Add(this.Layer1VisibleButton);
            this.FirstLayerGroup.Controls.Add(this.Layer1TransSlider);
            this.FirstLayerGroup.Location = new System.Drawing.Point(9, 7);
            this.FirstLayerGroup.Name = "FirstLayerGroup";
            this.FirstLayerGroup.Size = new System.Drawing.Size(435, 100);
            this.FirstLayerGroup.TabIndex = 0;
            this.FirstLayerGroup.TabStop = false;
            this.FirstLayerGroup.Text = "1st Layer";
            // 
            // Add1stLayerButton
            // 
            this.Add1stLayerButton.Enabled = false;
            this.Add1stLayerButton.Image = global::Tile_Editor.Properties.Resources.minus;
            this.Add1stLayerButton.Location = new System.Drawing.Point(18, 56);
            this.Add1stLayerButton.Name = "Add1stLayerButton";
            this.Add1stLayerButton.Size = new System.Drawing.Size(38, 38);
            this.Add1stLayerButton.TabIndex = 13;
            this.Add1stLayerButton.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Image = global::Tile_Editor.Properties.Resources.plus;
            this.button3.Location = new System.Drawing.Point(18, 56);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(38, 38);
            this.button3.TabIndex = 13;
            this.button3.UseVisualStyleBackColor = true;
            // 
            // Layer1Radio
            // 
            this.Layer1Radio.Appearance = System.Windows.Forms.Appearance.Button;
            this.Layer1Radio.AutoSize = true;
            this.Layer1Radio.Image = global::Tile_Editor.Properties.Resources.checkboxchecked;
            this.Layer1Radio.Location = new System.Drawing.Point(370, 56);
            this.Layer1Radio.Name = "Layer1Radio";
            this.Layer1Radio.Size = new System.Drawing.Size(38, 38);
            this.Layer1Radio.TabIndex = 10;
            this.Layer1Radio.TabStop = true;
            this.Layer1Radio.UseVisualStyleBackColor = true;
            // 
            // AddLayer1Label
            // 
            this.AddLayer1Label.AutoSize = true;
            this.AddLayer1Label.Enabled = false;
            this.AddLayer1Label.Location = new System.Drawing.Point(6, 36);
            this.AddLayer1Label.Name = "AddLayer1Label";
            this.AddLayer1Label.Size = new System.Drawing.Size(89, 17);
            this.AddLayer1Label.TabIndex = 12;
            this.AddLayer1Label.Text = "Delete Layer";
            // 
            // Layer1LabelSel
            // 
            this.Layer1LabelSel.AutoSize = true;
            this.Layer1LabelSel.Location = new System.Drawing.Point(357, 36);
            this.Layer1LabelSel.Name = "Layer1LabelSel";
            this.Layer1LabelSel.Size = new System.Drawing.Size(63, 17);
            this.Layer1LabelSel.TabIndex = 12;
            this.Layer1LabelSel.Text = "Selected";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 17);
            this.label3.TabIndex = 12;
            this.label3.Text = "Add Layer";
            // 
            // Layer1TransLabel
            // 
            this.Layer1TransLabel.AutoSize = true;
            this.Layer1TransLabel.Enabled = false;
            this.Layer1TransLabel.Location = new System.Drawing.Point(101, 27);
            this.Layer1TransLabel.Name = "Layer1TransLabel";
            this.Layer1TransLabel.Size = new System.Drawing.Size(112, 17);
            this.Layer1TransLabel.TabIndex = 2;
            this.Layer1TransLabel.Text = "Transparency %";
            // 
            // Layer1VisibleButton
            // 
            this.Layer1VisibleButton.Enabled = false;
            this.Layer1VisibleButton.Image = global::Tile_Editor.Properties.Resources.eye;
            this.Layer1VisibleButton.Location = new System.Drawing.Point(229, 56);
            this.Layer1VisibleButton.Name = "Layer1VisibleButton";
            this.Layer1VisibleButton.Size = new System.Drawing.Size(57, 38);
            this.Layer1VisibleButton.TabIndex = 1;
            this.Layer1VisibleButton.UseVisualStyleBackColor = true;
            // 
            // Layer1TransSlider
            // 
            this.Layer1TransSlider.AutoSize = false;
            this.Layer1TransSlider.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Layer1TransSlider.Enabled = false;
            this.Layer1TransSlider.Location = new System.Drawing.Point(93, 56);
            this.Layer1TransSlider.Maximum = 20;
            this.Layer1TransSlider.Name = "Layer1TransSlider";
            this.Layer1TransSlider.Size = new System.Drawing.Size(130, 38);
            this.Layer1TransSlider.TabIndex = 0;
            this.Layer1TransSlider.Value = 10;
            // 
            // PropertiesTab
            // 
            this.PropertiesTab.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PropertiesTab.Controls.Add(this.TileMapProperties);
            this.PropertiesTab.Location = new System.Drawing.Point(4, 25);
            this.PropertiesTab.Name = "PropertiesTab";
            this.PropertiesTab.Padding = new System.Windows.Forms.Padding(3);
            this.PropertiesTab.Size = new System.Drawing.Size(452, 706);
            this.PropertiesTab.TabIndex = 1;
            this.PropertiesTab.Text = "Properties";
            this.PropertiesTab.UseVisualStyleBackColor = true;
            // 
            // TileMapProperties
            // 
            this.TileMapProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TileMapProperties.Location = new System.Drawing.Point(3, 3);
            this.TileMapProperties.Name = "TileMapProperties";
            this.TileMapProperties.Size = new System.Drawing.Size(442, 696);
            this.TileMapProperties.TabIndex = 0;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ToolCollisionToggle
            // 
            this.ToolCollisionToggle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolCollisionToggle.Image = global::Tile_Editor.Properties.Resources.selectSMALL;
            this.ToolCollisionToggle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolCollisionToggle.Name = "ToolCollisionToggle";
            this.ToolCollisionToggle.Size = new System.Drawing.Size(23, 22);
            this.ToolCollisionToggle.Text = "Collision Toggle";
            this.ToolCollisionToggle.Click += new System.EventHandler(this.ToolCollisionToggle_Click);
            // 
            // Tools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(460, 760);
            this.Controls.Add(this.ToolTabs);
            this.Controls.Add(this.ToolsStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Tools";
            this.ShowInTaskbar = false;
            this.Text = "Tools";
            this.Load += new System.EventHandler(this.Tools_Load);
            this.ToolsStrip.ResumeLayout(false);
            this.ToolsStrip.PerformLayout();
            this.ToolTabs.ResumeLayout(false);
            this.ToolTab.ResumeLayout(false);
            this.ToolTab.PerformLayout();
            this.SecondarySelGroup.ResumeLayout(false);
            this.CurrentSelGroup.ResumeLayout(false);
            this.TextureGroup.ResumeLayout(false);
            this.ToolsGroup.ResumeLayout(false);
            this.ToolsGroup.PerformLayout();
            this.LayerTab.ResumeLayout(false);
            this.ThirdLayerGroup.ResumeLayout(false);
            this.ThirdLayerGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Layer3TransSlider)).EndInit();
            this.SecondLayerGroup.ResumeLayout(false);
            this.SecondLayerGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Layer2TransSlider)).EndInit();
            this.FirstLayerGroup.ResumeLayout(false);
            this.FirstLayerGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Layer1TransSlider)).EndInit();
            this.PropertiesTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Layer radios, add buttons and the Properties grid are wired here rather than in
        /// InitializeComponent. Add1stLayerButton and button3 get no handler.
        /// </summary>
        public Tools()
        {
            // Must run first because it creates every control subscribed to below.
            InitializeComponent();

            // Each layer radio sits in its own GroupBox, so WinForms does not make them mutually
            // exclusive; radioButton_CheckedChanged does that by hand.
            Layer1Radio.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            Layer2Radio.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            Layer3Radio.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            
            // Both buttons share one handler, which tells them apart by the control Name.
            Add2ndLayerButton.Click += new EventHandler(AddRemoveLayer_Click);
            Add3rdLayerButton.Click += new EventHandler(AddRemoveLayer_Click);

            TileMapProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(TileMapProperties_PropertyValueChanged);
        }

        private void Tools_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Binds the form to a manager: the PropertyGrid edits it, one tab is built per loaded
        /// tileset, and the layer controls are enabled to match the layers that already exist.
        /// </summary>
        public void setTileManager(TileManager aMan)
        {
            this.tileManager = aMan;
            TileMapProperties.SelectedObject = tileManager;

            if (tileManager.TileList.Count > 0)
            {
                for (int i = 0; i < tileManager.TileList.Count; i++)
                {
                    // TileNames[i] labels the tab for TileList[i], so tab index, name index and
                    // bitmap index stay equal; Tab_Painting and Tab_TileSelection rely on this.
                    TileTabs.TabPages.Add(tileManager.TileNames[i]);
                    GraphicsPanel gp = new GraphicsPanel();
                    // Sizing the panel to the bitmap keeps panel coordinates equal to bitmap
                    // pixels, which the grid drawing and the click-to-tile maths both assume.
                    gp.Size = tileManager.TileList[i].Size;
                    gp.BorderStyle = BorderStyle.FixedSingle;
                    gp.Paint += new PaintEventHandler(Tab_Painting);
                    gp.MouseClick += new MouseEventHandler(Tab_TileSelection);
                    TileTabs.TabPages[TileTabs.TabPages.Count - 1].Controls.Add(gp);
                    TileTabs.TabPages[TileTabs.TabPages.Count - 1].AutoScroll = true;
                    TileTabs.TabPages[TileTabs.TabPages.Count - 1].AutoScrollMinSize = new Size(400, 400);
                }
            }

            if (tileManager.TileLayer2 != null)
            {
                Layer2LabelSel.Enabled = true;
                Layer2Radio.Enabled = true;
                Layer2transLabel.Enabled = true;
                Layer2TransSlider.Enabled = true;
                Layer2VisibleButton.Enabled = true;
                // The third-layer add button only becomes usable once layer 2 exists.
                AddLayer3Label.Enabled = Add3rdLayerButton.Enabled = true;
                Add2ndLayerButton.Image = global::Tile_Editor.Properties.Resources.minus;
                AddLayer2Label.Text = "Delete Layer";
            }
            
            if (tileManager.TileLayer3 != null)
            {
                Layer3Labelsel.Enabled = true;
                Layer3Radio.Enabled = true;
                Layer3TransLabel.Enabled = true;
                Layer3TransSlider.Enabled = true;
                Layer3VisibleButton.Enabled = true;
                AddLayer3Label.Enabled = Add3rdLayerButton.Enabled = true;
                Add3rdLayerButton.Image = global::Tile_Editor.Properties.Resources.minus;
                AddLayer3Label.Text = "Delete Layer";
            }
        }

        /// <summary>
        /// Places this window beside Owner, 2 pixels to its right, or to its left when the right
        /// side would pass the primary screen's working-area width. Example: owner X=600 and width
        /// 1200, tool width 476, screen 1920: 600+1200+476=2276 &gt; 1920, so X = 600-476-2 = 122.
        /// With owner X=100, the sum is 1776, so X = 100+1200+2 = 1302.
        /// </summary>
        public void setBeginningPos()
        {
            Point mainLoc = Owner.Location;
            int mainWidth = Owner.Width;
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
            int toolWidth = Width;

            if (mainLoc.X + mainWidth + toolWidth > screenWidth)
            {
                this.Location = new Point(mainLoc.X - toolWidth - 2, mainLoc.Y);
            }
            else
            {
                this.Location = new Point(mainLoc.X + mainWidth + 2, mainLoc.Y);
            }
        }

        /// <summary>
        /// Refresh invalidates the tab and its child panel and repaints at once, rather than
        /// waiting for the next paint message.
        /// </summary>
        public void invalidateTiles()
        {
            if (TileTabs.SelectedTab != null)
            {
                TileTabs.SelectedTab.Refresh();
            }
        }
        
        /// <summary>
        /// TileList, TileNames and the new tab are appended together to keep their indexes aligned.
        /// Repaints run even when the dialog is cancelled. A file that is not an image adds nothing.
        /// </summary>
        private void ToolImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (DialogResult.OK == dialog.ShowDialog())
            {
                Bitmap tileset;
                try
                {
                    tileset = new Bitmap(dialog.FileName);
                }
                catch (ArgumentException)
                {
                    MessageBox.Show(dialog.SafeFileName + " is not an image that can be opened.", "Import tile set");
                    return;
                }
                tileManager.TileList.Add(tileset);
                tileManager.TileNames.Add(dialog.SafeFileName);
                TileTabs.TabPages.Add(dialog.SafeFileName);
                GraphicsPanel gp = new GraphicsPanel();
                gp.Size = tileManager.TileList[tileManager.TileList.Count - 1].Size;
                gp.BorderStyle = BorderStyle.FixedSingle;
                gp.Paint += new PaintEventHandler(Tab_Painting);
                gp.MouseClick += new MouseEventHandler(Tab_TileSelection);
                TileTabs.TabPages[TileTabs.TabPages.Count - 1].Controls.Add(gp);
                TileTabs.TabPages[TileTabs.TabPages.Count - 1].AutoScroll = true;
                TileTabs.TabPages[TileTabs.TabPages.Count - 1].AutoScrollMinSize = new Size(400, 400);
            }

            if (InvalidateTileMap != null)
            {
                InvalidateTileMap(this, EventArgs.Empty);
            }
            CurrentSelPanel.Invalidate();
            SecSelPanel.Invalidate();
        }

        /// <summary>
        /// A new TileSize or MapSize in the Properties tab repaints the tileset tab, both selection
        /// panels and the map.
        /// </summary>
        private void TileMapProperties_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            invalidateTiles();
            CurrentSelPanel.Invalidate();
            SecSelPanel.Invalidate();

            if (InvalidateTileMap != null)
            {
                InvalidateTileMap(this, EventArgs.Empty);
            }
        }

        private void ToolCollisionToggle_Click(object sender, EventArgs e)
        {
            if (ToggleCollisionClicked != null)
            {
                ToggleCollisionClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs on CheckedChanged, so it fires both when Pencil becomes checked and when it becomes
        /// unchecked.
        /// </summary>
        private void PencilButton_Click(object sender, EventArgs e)
        {
            if (PencilButtonClicked != null)
            {
                PencilButtonClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fires on both checking and unchecking, as with Pencil.
        /// </summary>
        private void BrushButton_Click(object sender, EventArgs e)
        {
            if (BrushButtonClicked != null)
            {
                BrushButtonClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fires on both checking and unchecking, as with Pencil.
        /// </summary>
        private void EraseButton_Click(object sender, EventArgs e)
        {
            if (EraseButtonClicked != null)
            {
                EraseButtonClicked(this, EventArgs.Empty);
            }
        }

        private void TileTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            TileTabs.SelectedTab.Invalidate();   
        }

        private void TileTabs_TabIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs for the radio that was just checked and again for each radio this method unchecks.
        /// Those nested calls see Checked false and only raise InvalidateTileMap. The fallback
        /// below sets Layer1Radio.Checked, which re-enters this method for layer 1 before the outer
        /// call finishes with the same result.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton but = (RadioButton)sender;

            Image other = Tile_Editor.Properties.Resources.checkboxunchecked;
            // layer ends as the 1-based number of the checked radio. For layer 1: 0+2, then 3-2 = 1.
            // For layer 2: 1, then 3-1 = 2. For layer 3: 1+2 = 3.
            int layer = 0;
            if (but.Checked)
            {
                if (Layer1Radio != but)
                {
                    Layer1Radio.Checked = false;
                    Layer1Radio.Image = other;
                    ++layer;
                }
                if (Layer2Radio != but)
                {
                    Layer2Radio.Checked = false;
                    Layer2Radio.Image = other;
                    layer += 2;
                }
                if (Layer3Radio != but)
                {
                    Layer3Radio.Checked = false;
                    Layer3Radio.Image = other;
                    layer = 3 - layer;
                }

                // A radio whose layer does not exist falls back to layer 1, so SelectedLayer only
                // ever names an allocated layer.
                if (layer == 2 && tileManager.TileLayer2 == null)
                {
                    Layer2Radio.Checked = false;
                    Layer1Radio.Checked = true;
                    layer = 1;
                    but = Layer1Radio;
                }
                if (layer == 3 && tileManager.TileLayer3 == null)
                {
                    Layer3Radio.Checked = false;
                    Layer1Radio.Checked = true;
                    layer = 1;
                    but = Layer1Radio;
                }

                // With Appearance.Button, the checked state is shown only by this image swap, so
                // the image must follow Checked.
                but.Image = Tile_Editor.Properties.Resources.checkboxchecked;
                tileManager.SelectedLayer = layer;
            }

            // Raised on every call, including the nested calls for radios being unchecked.
            if (InvalidateTileMap != null)
            {
                InvalidateTileMap(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the images and SelectedLayer directly, so the result holds even when Layer1Radio
        /// was already checked and no CheckedChanged fires.
        /// </summary>
        private void SelectFirstLayer()
        {
            Layer1Radio.Checked = true;
            Layer1Radio.Image = Tile_Editor.Properties.Resources.checkboxchecked;
            Layer2Radio.Checked = false;
            Layer2Radio.Image = Tile_Editor.Properties.Resources.checkboxunchecked;
            Layer3Radio.Checked = false;
            Layer3Radio.Image = Tile_Editor.Properties.Resources.checkboxunchecked;

            tileManager.SelectedLayer = 1;
        }

        /// <summary>
        /// Toggles the clicked layer. A missing layer is allocated and its controls enabled; an
        /// existing one is destroyed, its controls disabled, and the selection reset to layer 1.
        /// Add3rdLayerButton stays enabled while either layer 2 or layer 3 exists, so layer 3 can
        /// still be removed after layer 2 is gone.
        /// </summary>
        private void AddRemoveLayer_Click(object sender, EventArgs e)
        {
            Button aButton = (Button)sender;

            int layerType = 0;// 2 for layer 2 and 3 for layer 3
            // Any sender not named Add2ndLayerButton is handled as layer 3.
            if (aButton.Name == "Add2ndLayerButton")
                layerType = 2;
            else
                layerType = 3;

           
           
            if (layerType == 2 && tileManager.TileLayer2 == null)
            {
                // AllocateNewLayer takes no layer number; this form only relies on TileLayer2
                // being non-null afterwards, which the next click and setTileManager test.
                tileManager.AllocateNewLayer();

                Layer2LabelSel.Enabled = true;
                Layer2Radio.Enabled = true;
                Layer2transLabel.Enabled = true;
                Layer2TransSlider.Enabled = true;
                Layer2VisibleButton.Enabled = true;
                AddLayer3Label.Enabled = Add3rdLayerButton.Enabled = true;

                Add2ndLayerButton.Image = global::Tile_Editor.Properties.Resources.minus;
                AddLayer2Label.Text = "Delete Layer";
            }
            else if (layerType == 2)
            {
                tileManager.DestroyLayer(2);

                Layer2LabelSel.Enabled = false;
                Layer2Radio.Enabled = false;
                Layer2transLabel.Enabled = false;
                Layer2TransSlider.Enabled = false;
                Layer2VisibleButton.Enabled = false;

                if (tileManager.TileLayer3 == null)
                {
                    AddLayer3Label.Enabled = Add3rdLayerButton.Enabled = false;
                }

                // Reset after removal so the selected layer never names a destroyed layer.
                this.SelectFirstLayer();

                Add2ndLayerButton.Image = global::Tile_Editor.Properties.Resources.plus;
                AddLayer2Label.Text = "Add Layer";
            }

            if (layerType == 3 && tileManager.TileLayer3 == null)
            {
                // As for layer 2, the form relies on TileLayer3 being non-null after this call.
                tileManager.AllocateNewLayer();

                Layer3Labelsel.Enabled = true;
                Layer3Radio.Enabled = true;
                Layer3TransLabel.Enabled = true;
                Layer3TransSlider.Enabled = true;
                Layer3VisibleButton.Enabled = true;

                Add3rdLayerButton.Image = global::Tile_Editor.Properties.Resources.minus;
                AddLayer3Label.Text = "Delete Layer";
            }
            else if (layerType == 3)
            {
                tileManager.DestroyLayer(3);

                Layer3Labelsel.Enabled = false;
                Layer3Radio.Enabled = false;
                Layer3TransLabel.Enabled = false;
                Layer3TransSlider.Enabled = false;
                Layer3VisibleButton.Enabled = false;

                if (tileManager.TileLayer2 == null)
                {
                    AddLayer3Label.Enabled = Add3rdLayerButton.Enabled = false;
                }

                this.SelectFirstLayer();

                Add3rdLayerButton.Image = global::Tile_Editor.Properties.Resources.plus;
                AddLayer3Label.Text = "Add Layer";
            }

            if (InvalidateTileMap != null)
            {
                InvalidateTileMap(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the bitmap for the selected tab rather than the sender, because tab index equals
        /// TileList index. Grid lines run every TileSize step up to and including the edge: a
        /// 96-pixel-wide bitmap with 32-pixel tiles gets vertical lines at 0, 32, 64 and 96. A zero
        /// tile width or height leaves the offset at 0, and the loop never ends.
        /// </summary>
        private void Tab_Painting(object sender, PaintEventArgs e)
        {
            Point aScrollPt = TileTabs.SelectedTab.AutoScrollOffset; //scroll offset point
            Bitmap aBitmap = tileManager.TileList[TileTabs.SelectedIndex];  // current tile bitmap

            Pen p = new Pen(Color.Black, 1.0f);//border of image and each tile
            Rectangle imgLoc = new Rectangle(aScrollPt, aBitmap.Size);// offset of image to paint tiles

            e.Graphics.DrawImage(aBitmap, imgLoc);

            for (int offsetx = 0; offsetx <= aBitmap.Width; offsetx += tileManager.TileSize.Width)
            {
                e.Graphics.DrawLine(p, offsetx + aScrollPt.X, imgLoc.Top + aScrollPt.Y, offsetx + aScrollPt.X, imgLoc.Bottom + aScrollPt.Y);
            }
            for (int offsety = 0; offsety <= aBitmap.Height; offsety += tileManager.TileSize.Height)
            {
                e.Graphics.DrawLine(p, imgLoc.Left + aScrollPt.X, offsety + aScrollPt.Y, imgLoc.Right + aScrollPt.X, offsety + aScrollPt.Y);
            }
            p.Dispose();
        }

        private void Tab_Invalidate(object sender, InvalidateEventArgs e)
        {
            Control c = TileTabs.SelectedTab.GetChildAtPoint(new Point(10,10));
            c.Invalidate();
        }

        /// <summary>
        /// Integer division maps a click to a tile column and row. For example, X=70 with 32-pixel
        /// tiles gives column 2. The selected tab index is stored as the tileset index for the
        /// picked tile. Buttons other than left and right are ignored. A zero tile size throws
        /// DivideByZeroException here.
        /// </summary>
        private void Tab_TileSelection(object sender, MouseEventArgs e)
        {
            Point aScroll = this.AutoScrollPosition;
            Point aCurTile = new Point();
            aCurTile.X = (e.Location.X + aScroll.X) / tileManager.TileSize.Width;
            aCurTile.Y = (e.Location.Y + aScroll.Y) / tileManager.TileSize.Height;
            if (e.Button == MouseButtons.Left)
            {
                tileManager.CurrentTile = aCurTile;
                tileManager.CurrentTileSet = TileTabs.SelectedIndex;
                CurrentSelPanel.Invalidate();
            }
            else if (e.Button == MouseButtons.Right)
            {
                tileManager.SecondaryTile = aCurTile;
                tileManager.SecondaryTileSet = TileTabs.SelectedIndex;
                SecSelPanel.Invalidate();
            }
        }

        /// <summary>
        /// Shared by both selection panels, which are told apart by Name. It copies one tile from
        /// its tileset into the panel's top-left corner at 1:1. For example, tile (2,1) with 32x32
        /// tiles reads the source rectangle (64,32,32,32). Nothing is drawn until at least one
        /// tileset is loaded, and the stored tileset index must be a valid index into TileList.
        /// </summary>
        private void SelectionPanel_Paint(object sender, PaintEventArgs e)
        {
            GraphicsPanel aPanel = (GraphicsPanel)sender;
            if (tileManager.TileList.Count > 0)
            {
                Point curSelected;
                Size offset = tileManager.TileSize;
                Bitmap selTile;
                if (aPanel.Name == this.CurrentSelPanel.Name)
                {
                    curSelected = tileManager.CurrentTile;
                    selTile = tileManager.TileList[tileManager.CurrentTileSet];
                }
                else
                {
                    curSelected = tileManager.SecondaryTile;
                    selTile = tileManager.TileList[tileManager.SecondaryTileSet];
                }
                Point curOffset = new Point(curSelected.X * offset.Width, curSelected.Y * offset.Height);

                Rectangle curSelRect = new Rectangle(curOffset, offset);
                Rectangle aPanRect = new Rectangle(new Point(0,0), offset);

                e.Graphics.DrawImage(selTile, aPanRect, curSelRect, GraphicsUnit.Pixel);
            }
        }

        private void Layer2TransSlider_Scroll(object sender, EventArgs e)
        {
            // Maps the slider range 0..20 onto alpha 0.0..1.0 in steps of 0.05; for example, a
            // value of 10 gives 0.5.
            tileManager.Layer2Alpha = Layer2TransSlider.Value * 0.05f;

            if (InvalidateTileMap != null)
            {
                InvalidateTileMap(this, EventArgs.Empty);
            }
        }

        private void Layer3TransSlider_Scroll(object sender, EventArgs e)
        {
            // Same 0..20 to 0.0..1.0 mapping as the layer 2 slider.
            tileManager.Layer3Alpha = Layer3TransSlider.Value * 0.05f;

            if (InvalidateTileMap != null)
            {
                InvalidateTileMap(this, EventArgs.Empty);
            }
        }
    }
}
