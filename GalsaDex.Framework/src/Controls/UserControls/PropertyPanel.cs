using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Design;
using System.Drawing;
using System.IO;
using System.Threading;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Controls.Exceptions;
using GalsaDex.Framework.Common.Text;
using GalsaDex.Framework.Common.Types;

using GalsaDex.Framework.Controls.Events;

namespace GalsaDex.Framework.Controls.UserControls
{
    public partial class PropertyPanel : UserControl
    {
        /// <summary>
        /// Chooses between the FTP folder browser and the FTP file browser in EditFTPRemotePath;
        /// Folder is the starting value there.
        /// </summary>
        private enum FTPEditorType
        {
            Folder = 0,
            File
        }

        /// <summary>
        /// Pairs an input control with the property value it was created for.
        /// </summary>
        public class ControlValuePair
        {
            /// <summary>
            /// Both fields are set once by the constructor and only read afterwards, so a pair is a
            /// snapshot of a control and the value it was built with.
            /// </summary>
            private Control _control = null;
            private object _propertyValue = null;

            /// <summary>
            /// Used by RefreshControls to remember the value a dependency-driving property had when
            /// its control was built, so dependencies can be re-applied once every control exists.
            /// </summary>
            public ControlValuePair(Control control, object propertyValue)
            {
                _control = control;
                _propertyValue = propertyValue;
            }

            public Control Control
            {
                get { return _control; }
            }

            public object PropertyValue
            {
                get { return _propertyValue; }
            }
        }

        /// <summary>
        /// Raised from propertyInput_GotFocus with the focused property's display name and
        /// description; nothing is sent when no handler is attached.
        /// </summary>
        protected void PropertyItemFocusedChanged(string displayName, string description)
        {
            if (PropertyItemFocused != null)
            {
                PropertyItemFocusedArgs e = new PropertyItemFocusedArgs(displayName, description);
                PropertyItemFocused(this, e);
            }
        }

        /// <summary>
        /// Carries the display name and description of the property whose input just got focus, so
        /// a host can show help text for it.
        /// </summary>
        public event PropertyItemFocusedHandler PropertyItemFocused;

        /// <summary>
        /// Every SetValue call in this control is followed by this call, including writes that
        /// store an unchanged value.
        /// </summary>
        protected void OnPropertyChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Sends plain EventArgs, so handlers learn that some property changed but not which one.
        /// </summary>
        public event EventHandler PropertyChanged;

        /// <summary>
        /// Passes the text box the path is meant for; a handler can write into that box, and
        /// callers read its Text after this returns.
        /// </summary>
        protected void OnPathBuilderClicked(TextBox textBox)
        {
            if (PathBuilderClicked != null)
            {
                PathBuilderClicked(this, new PathBuilderClickedEventArgs(textBox));
            }
        }

        /// <summary>
        /// Raised by the "Path Builder..." menu item and by the editor button of properties hinted
        /// with ImageFilePathForSavingHint.
        /// </summary>
        public event PathBuilderClickedEventHandler PathBuilderClicked;

        /// <summary>
        /// InitializeComponent has to run first because the styles and every later method use the
        /// designer-created panel, tooltip and menus.
        /// </summary>
        public PropertyPanel()
        {
            InitializeComponent();

            // These three styles together turn on double-buffered painting for the user control.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Rebuilds or re-adds the controls for the current SelectedObject before the normal
        /// repaint, so Refresh is the way to show a newly assigned object.
        /// </summary>
        public override void Refresh()
        {
            RefreshControls();
            base.Refresh();
        }

        /// <summary>
        /// Gets a value indicating whether this control can receive focus.
        /// </summary>
        public new bool CanFocus
        {
            // Declared with new, so only callers that hold the reference typed as PropertyPanel
            // see this value; code using a Control reference still gets the base property.
            get
            {
                // Allow any property panel to be focused whether its object is null or not
                // This allows the parent as well as all of its children to be scannable by
                // the scripting execution engine which would allow the execution of parent
                // events that don't require child controls for execution.
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the object to display the properties and values of.
        /// </summary>
        public Object SelectedObject
        {
            // Reading returns the last assigned object even when the panel has not yet been
            // refreshed to show it.
            get { return _selectedObject; }
            // Only stores the reference. Nothing is rebuilt until Refresh or Load runs, and
            // pending edits in the old controls are not written here.
            set { _selectedObject = value; }
        }

        /// <summary>
        /// Gets or sets the padding between controls.
        /// </summary>
        public int InnerPadding
        {
            // Used as the outer margin of the group container, the gap between rows and the amount
            // trimmed from both sides of each input's width.
            get { return _padding; }
            // A new value affects only layout that is computed afterwards; a cached container
            // keeps the spacing it was built with apart from its width and location.
            set { _padding = value; }
        }

        /// <summary>
        /// Gets or sets the message which will be displayed when an object is selected but
        /// it has no properties that the property panel can display.
        /// </summary>
        public string NoPropertiesMessage
        {
            // Shown in a centred label when the object implements ICustomTypeDescriptor but yields
            // no writable, browsable property.
            get { return _noPropertiesMessage; }
            set { _noPropertiesMessage = value; }
        }

        /// <summary>
        /// Gets or sets the message which will be displayed when no object is selected.
        /// </summary>
        public string NoSelectedObjectMessage
        {
            // Shown in a centred label when RefreshControls runs with SelectedObject set to null.
            get { return _noSelectedObjectMessage; }
            set { _noSelectedObjectMessage = value; }
        }

        /// <summary>
        /// Builds the first view when the control loads, using whatever SelectedObject holds by
        /// then.
        /// </summary>
        private void PropertyPanel_Load(object sender, EventArgs e)
        {
            RefreshControls();
        }

        /// <summary>
        /// The button's Tag is the same PropertyPanelItem as its input control's, so item.Control
        /// is the input the result is shown in. The starting value is read from the object, not
        /// from the control.
        /// </summary>
        private void editorButton_Click(Object sender, EventArgs e)
        {
            Button button = ((Button)sender);
            PropertyPanelItem item = (PropertyPanelItem)button.Tag;
            // A cancelled dialog leaves this value unchanged, and the write-back below then stores
            // the same value again and still raises PropertyChanged.
            Object value = item.PropertyDescriptor.GetValue(_selectedObject);

            // Colour and Font are tested before any hint, so a hint on such a property has no
            // effect here.
            if (item.PropertyDescriptor.PropertyType == typeof(Color))
            {
                Color colourValue = (Color)value;
                Controls.ColourPicker.ColourPickerDialog dialog = new Controls.ColourPicker.ColourPickerDialog();
                dialog.Colour = colourValue;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    value = dialog.Colour;
                }
            }
            else if (item.PropertyDescriptor.PropertyType == typeof(Font))
            {
                // The dialog starts at the current font and the chosen font replaces the value
                // only when the user presses OK.
                Font fontValue = (Font)value;
                FontDialog dialog = new FontDialog();
                dialog.Font = fontValue;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    value = dialog.Font;
                }
            }
            else
            {
                // For other types the button exists only because a hint reported a custom editor,
                // so the hint decides which dialog opens.
                Type userInterfaceHintType = null;

                // Without a PropertyInfoAttribute, or with one that names no hint type, no dialog
                // opens and value stays as read.
                Common.PropertyInfo.PropertyInfoAttribute att = GetPropertyInfoAttribute(item.PropertyDescriptor);
                if (att != null)
                {
                    userInterfaceHintType = att.UserInterfaceHintType;
                    if (userInterfaceHintType != null)
                    {
                        // A fresh hint is created on every click, so the hint type needs a public
                        // parameterless constructor and cannot keep state between clicks.
                        Interfaces.Common.IUserInterfaceHint hint = (Interfaces.Common.IUserInterfaceHint)Activator.CreateInstance(userInterfaceHintType);
                        // The checks run in order file path, folder path, FTP path, the two image
                        // hint types, custom editor; the first one that matches decides, even if a
                        // hint also reports a later ability.
                        if (hint.IsFilePath == true)
                        {
                            OpenFileDialog dialog = new OpenFileDialog();
                            dialog.Title = hint.FilePathDialogTitle;
                            dialog.Filter = hint.FilePathDialogFilter;
                            // Existence checks are off, so the user can name a file that does not
                            // exist yet.
                            dialog.CheckFileExists = false;
                            dialog.CheckPathExists = false;
                            dialog.Multiselect = false;
                            // An existing file is preselected; a value that names an existing
                            // folder only sets the starting folder; any other value leaves the
                            // dialog's default.
                            if (File.Exists(value.ToString()) == true)
                            {
                                dialog.FileName = value.ToString();
                            }
                            else if (Directory.Exists(value.ToString()) == true)
                            {
                                dialog.InitialDirectory = value.ToString();
                            }

                            // Only OK replaces the value; the chosen path is stored as the full
                            // file name.
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                value = dialog.FileName;
                            }
                        }
                        else if (hint.IsFolderPath == true)
                        {
                            // The current value becomes the initial selection, and a new folder
                            // can be created from the dialog.
                            FolderBrowserDialog dialog = new FolderBrowserDialog();
                            dialog.Description = "Select a folder";
                            dialog.ShowNewFolderButton = true;
                            dialog.SelectedPath = value.ToString();
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                value = dialog.SelectedPath;
                            }
                        }
                        else if (hint.IsFTPRemotePath == true)
                        {
                            // EditFTPRemotePath hands back the original path on cancel or on FTP
                            // errors, so value only changes when a remote path is picked.
                            value = EditFTPRemotePath(value.ToString());
                        }
                        else if (userInterfaceHintType.Equals(typeof(Common.UserInterfaceHints.ImageFilePathForSavingHint)) == true)
                        {
                            // The event runs synchronously, so a handler has to update the text
                            // box before returning; the box's text after the call becomes the new
                            // value.
                            OnPathBuilderClicked((TextBox)item.Control);
                            value = ((TextBox)item.Control).Text;
                        }
                        else if (userInterfaceHintType.Equals(typeof(Common.UserInterfaceHints.ImageFilePathForOpeningHint)) == true)
                        {
                            // The filter offered to the user comes from the supported image
                            // formats.
                            GalsaDex.Framework.Imaging.IO.SupportedFormats formats = new Framework.Imaging.IO.SupportedFormats();

                            // The custom dialog opens with its extra panel on the right and a
                            // thumbnail view, and allows one image only.
                            Controls.CustomOpenFileDialog.FormOpenFileDialog formDialog = new Controls.CustomOpenFileDialog.FormOpenFileDialog();
                            formDialog.StartLocation = GalsaDex.Framework.Controls.CustomOpenFileDialog.Controls.AddonWindowLocation.Right;
                            formDialog.DefaultViewMode = GalsaDex.Framework.Controls.CustomOpenFileDialog.OS.FolderViewMode.Thumbnails;
                            formDialog.OpenDialog.Multiselect = false;
                            formDialog.OpenDialog.Filter = formats.Filter();
                            formDialog.OpenDialog.CheckFileExists = false;
                            formDialog.OpenDialog.CheckPathExists = false;
                            formDialog.OpenDialog.Title = "Select An Image";

                            // Passing this as owner keeps the dialog in front of the panel's
                            // window.
                            if (formDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                // Only OK replaces the value with the chosen file name.
                                value = formDialog.OpenDialog.FileName;
                            }
                        }
                        else if (hint.HasCustomEditor == true)
                        {
                            // The hint receives the whole selected object as well as the current
                            // value and returns the value to store, so it decides how cancellation
                            // is handled.
                            value = hint.LaunchCustomEditor(_selectedObject, value);
                        }
                    }
                }
            }

            // Redraw the controls
            if (item.PropertyDescriptor.PropertyType == typeof(string))
            {
                ((TextBox)item.Control).Text = value.ToString();
                // Only string, Color, Font and AVICOMPRESSOPTIONS properties are written back by
                // this method; for any other type the value returned by a dialog is not stored
                // here.
                item.PropertyDescriptor.SetValue(_selectedObject, value);
                // Unlike ValidateControlAndUpdate, this path does not re-apply IPropertyDependency
                // rules after the write.
                OnPropertyChanged();
            }
            else if (item.PropertyDescriptor.PropertyType == typeof(Color))
            {
                ((ColourControl)item.Control).Colour = (Color)value;
                // The colour control is updated before SetValue, so the panel shows the new colour
                // even if the setter throws.
                item.PropertyDescriptor.SetValue(_selectedObject, value);
                OnPropertyChanged();
            }
            else if (item.PropertyDescriptor.PropertyType == typeof(Font))
            {
                ((TextBox)item.Control).Text = item.PropertyDescriptor.Converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, value, typeof(System.String)).ToString();
                // The text box shows the converter's text form of the font, which
                // ValidateControlAndUpdate later parses back with the same converter.
                item.PropertyDescriptor.SetValue(_selectedObject, value);
                OnPropertyChanged();
            }
            else if (item.PropertyDescriptor.PropertyType == typeof(Common.Video.Avi.AVICOMPRESSOPTIONS))
            {
                // The box shows a percentage: a dwQuality of 7500 gives 7500 / 100 = 75, shown as
                // "75%", and 0 is shown as "No Compression".
                Common.Video.Avi.AVICOMPRESSOPTIONS avi = (Common.Video.Avi.AVICOMPRESSOPTIONS)value;
                if (avi.dwQuality == 0)
                {
                    ((TextBox)item.Control).Text = "No Compression";
                }
                else
                {
                    // Integer division drops the remainder, so 7550 is also shown as "75%".
                    int percent = (int)avi.dwQuality / 100;
                    ((TextBox)item.Control).Text = percent.ToString() + "%";
                }
                item.PropertyDescriptor.SetValue(_selectedObject, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One handler serves Validated, CheckBox.CheckedChanged and ComboBox.SelectedValueChanged,
        /// as wired in AddStandardInputControl; the sender is the input whose content is written
        /// back.
        /// </summary>
        private void propertyInput_Validated(Object sender, EventArgs e)
        {
            Control input = (Control)sender;
            ValidateControlAndUpdate(input);
        }       

        /// <summary>
        /// Reads the help text from the descriptor stored in the control's Tag and forwards it
        /// through PropertyItemFocused.
        /// </summary>
        private void propertyInput_GotFocus(Object sender, EventArgs e)
        {
            Control control = (Control)sender;
            PropertyPanelItem item = (PropertyPanelItem)control.Tag;
            PropertyDescriptor descriptor = item.PropertyDescriptor;
            string propertyDisplayName = descriptor.DisplayName;
            string propertyDescription = descriptor.Description;
            PropertyItemFocusedChanged(propertyDisplayName, propertyDescription);
        }

        /// <summary>
        /// Clicking the empty area moves focus to the panel itself, so the input that had focus
        /// raises Validated and its edit is written to the object.
        /// </summary>
        private void _controlsPanel_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// A copy is offered only for text data over an editable box; anything else shows the
        /// no-drop cursor.
        /// </summary>
        private void PropertyPanel_TextBox_DragEnter(object sender, DragEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (e.Data.GetDataPresent(DataFormats.Text) && textBox.ReadOnly == false)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Performs the same check as DragEnter before inserting, so read-only boxes and non-text
        /// data are ignored.
        /// </summary>
        private void PropertyPanel_TextBox_DragDrop(object sender, DragEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (e.Data.GetDataPresent(DataFormats.Text) && textBox.ReadOnly == false)
            {
                string text = e.Data.GetData(DataFormats.Text).ToString();
                InsertText(textBox, text);
            }
        }

        /// <summary>
        /// Setting Text from code does not raise Validated; the box gets focus here, so the
        /// inserted text is written back when focus later leaves it.
        /// </summary>
        private void InsertText(TextBox textBox, string text)
        {
            // With no selection the text goes in at the caret: "abc" with the caret at 1 and "X"
            // inserted gives "aXbc" with the caret at 2.
            if (textBox.SelectionLength == 0)
            {
                int position = textBox.SelectionStart;
                textBox.Text = textBox.Text.Insert(position, text);
                textBox.SelectionStart = position + text.Length;
                textBox.Focus();
            }
            else
            {
                // A selection is replaced and the new text is left selected: "abcdef" with "bc"
                // selected and "XY" inserted gives "aXYdef" with start 1 and length 2.
                int start = textBox.SelectionStart;
                string preInsertionText = textBox.Text.Remove(start, textBox.SelectionLength);
                textBox.Text = preInsertionText.Insert(start, text);
                textBox.SelectionStart = start;
                textBox.SelectionLength = text.Length;
                textBox.Focus();
            }
        }

        /// <summary>
        /// Forces the next RefreshControls for that object to rebuild its groups; until then a
        /// cached container is re-added with the controls and values it had.
        /// </summary>
        public void RemoveObjectFromCache(object objectToRemove)
        {
            if (_groupContainerCache.ContainsKey(objectToRemove) == true)
            {
                _groupContainerCache.Remove(objectToRemove);
            }
        }

        /// <summary>
        /// Returns the chosen remote path, or propertyValue itself when the user cancels, the
        /// selected object is no FTP connector, or the browser reports an FTPBrowserException.
        /// </summary>
        private string EditFTPRemotePath(string propertyValue)
        {
            // Display the file or folder browser dialog
            FTPEditorType editorType = FTPEditorType.Folder;
            // The folder connector is tested first, so an object implementing both interfaces gets
            // the folder browser.
            if (ReflectionUtils.ImplementsInterface(_selectedObject, typeof(Interfaces.Common.IFtpFolderConnector)) == true)
            {
                editorType = FTPEditorType.Folder;
            }
            else if (ReflectionUtils.ImplementsInterface(_selectedObject, typeof(Interfaces.Common.IFtpFileConnector)) == true)
            {
                editorType = FTPEditorType.File;
            }
            else
            {
                // The message is shown and the value returned untouched, so the caller stores the
                // old value again.
                MessageBox.Show("Unable to edit this property because the class does not implement IFTPFolderConnector or IFTPFileConnector.");
                return propertyValue;
            }

            // Populate all the parameters passed into the constructor
            Interfaces.Common.IFtpConnector ftpConnectorObject = (Interfaces.Common.IFtpConnector)_selectedObject;
            // Server, account, port and connection mode all come from the selected object, so its
            // current settings are used even if other edits have not been validated yet.
            string server = ((Interfaces.Common.IFtpConnector)ftpConnectorObject).RemoteServer;
            string user = ((Interfaces.Common.IFtpConnector)ftpConnectorObject).UserName;
            string password = ((Interfaces.Common.IFtpConnector)ftpConnectorObject).Password;
            int port = ((Interfaces.Common.IFtpConnector)ftpConnectorObject).Port;
            Interfaces.Common.FtpConnectionMode connectionMode = ((Interfaces.Common.IFtpConnector)ftpConnectorObject).ConnectionMode;

            try
            {
                // The current path is passed to the browser along with the connection settings.
                Controls.Forms.FTPBrowser browser = new Controls.Forms.FTPBrowser(server, user, password, port, connectionMode, propertyValue);
                if (editorType == FTPEditorType.Folder)
                {
                    browser.Title = "Select a folder";
                    browser.Message = "Please select a folder on the FTP server and press OK to continue.";
                    browser.MustSelectFolder = true;
                    browser.MustSelectFile = false;
                }
                else
                {
                    browser.Title = "Select a file";
                    browser.Message = "Please select a file on the FTP server and press OK to continue.";
                    browser.MustSelectFolder = false;
                    browser.MustSelectFile = true;
                }
                // Depending on editorType the browser requires a folder or a file to be selected
                // before OK.
                if (browser.ShowDialog() == DialogResult.OK)
                {
                    if (editorType == FTPEditorType.Folder)
                    {
                        propertyValue = browser.SelectedFolderPath;
                    }
                    else
                    {
                        propertyValue = browser.SelectedFilePath;
                    }
                }
            }
            catch (FTPBrowserException ex)
            {
                // Browser failures are reported to the user and the original value is kept.
                MessageBox.Show(ex.Message, "FTP Browser", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any other exception propagates to editorButton_Click and from there out of the
                // click handler.
                throw ex;
            }

            // Holds either the selection from the browser or the value passed in.
            return propertyValue;
        }

        /// <summary>
        /// Returns the first PropertyInfoAttribute on the descriptor, or null when there is none;
        /// callers treat null as "use defaults".
        /// </summary>
        private GalsaDex.Framework.Common.PropertyInfo.PropertyInfoAttribute GetPropertyInfoAttribute(PropertyDescriptor descriptor)
        {
            Common.PropertyInfo.PropertyInfoAttribute att = null;                            
            foreach (Attribute attribute in descriptor.Attributes)
            {
                // The comparison is on the exact type, so an attribute derived from
                // PropertyInfoAttribute is not found.
                if (attribute.GetType() == typeof(GalsaDex.Framework.Common.PropertyInfo.PropertyInfoAttribute))
                {
                    att = (GalsaDex.Framework.Common.PropertyInfo.PropertyInfoAttribute)attribute;
                    break;
                }
            }

            return att;
        }

        /// <summary>
        /// Walks the tree depth first; untagged controls such as group panels and post labels pass
        /// through ValidateControlAndUpdate without effect.
        /// </summary>
        private void ValidateControls(Control control)
        {
            ValidateControlAndUpdate(control);
            foreach (Control child in control.Controls)
            {
                ValidateControls(child);
            }
        }

        /// <summary>
        /// Validates every input control and writes its value back to the selected object.
        /// </summary>
        public void ValidateControls()
        {
            // Nothing is written when no object is selected. Because ValidateControlAndUpdate
            // compares each control's instance with the current object, inputs still showing an
            // earlier object are skipped.
            if (_selectedObject != null)
            {
                ValidateControls(_controlsPanel);
            }
        }

        /// <summary>
        /// Converts one input's content to its property type and stores it with SetValue. The
        /// returned flag is false only when a colour or font text fails to parse; the old value is
        /// then restored in the control.
        /// </summary>
        private bool ValidateControlAndUpdate(Control input)
        {
            bool bNotBlocked = true;
            if (_selectedObject != null)
            {
                // The editor buttons share their input's PropertyPanelItem Tag, so they have to be
                // excluded before the tag check.
                if (input is Button)
                {
                    // The custom editor button has been pressed. Abort the validation event.
                    return true;
                }

                // Labels and layout panels carry no PropertyPanelItem and are ignored.
                if (input.Tag != null && input.Tag is PropertyPanelItem)
                {
                    PropertyPanelItem p = (PropertyPanelItem)input.Tag;
                    PropertyDescriptor propertyDescriptor = p.PropertyDescriptor;

                    // Protects against writing into the wrong object when SelectedObject was
                    // changed while controls for another object are still on screen.
                    if (p.Instance == _selectedObject)
                    {
                        object originalPropertyValue = propertyDescriptor.GetValue(_selectedObject);
                        object newPropertyValue = null;

                        // The declared property type and the control type both have to match one
                        // branch; otherwise newPropertyValue stays null and is reported below as
                        // unsupported.
                        if (propertyDescriptor.PropertyType == typeof(string) && input is TextBox)
                        {
                            newPropertyValue = ((TextBox)input).Text;
                        }
                        else if (propertyDescriptor.PropertyType == typeof(int) && input is NumericUpDown)
                        {
                            // The decimal from the spinner is cast to the property's numeric type.
                            newPropertyValue = (int)((NumericUpDown)input).Value;
                        }
                        else if (propertyDescriptor.PropertyType == typeof(float) && input is NumericUpDown)
                        {
                            newPropertyValue = (float)((NumericUpDown)input).Value;
                        }
                        else if (propertyDescriptor.PropertyType == typeof(long) && input is NumericUpDown)
                        {
                            newPropertyValue = (long)((NumericUpDown)input).Value;
                        }
                        else if (propertyDescriptor.PropertyType == typeof(string) && input is ComboBox)
                        {
                            // An empty selection is not an error; the method returns without
                            // writing or showing a message.
                            if (((ComboBox)input).SelectedItem == null)
                            {
                                return bNotBlocked;
                            }
                            // The selected item's text is stored, which for hint-filled combos is
                            // whatever ToString gives for the item.
                            newPropertyValue = ((ComboBox)input).SelectedItem.ToString();
                        }
                        else if (propertyDescriptor.PropertyType == typeof(bool) && input is CheckBox)
                        {
                            newPropertyValue = ((CheckBox)input).Checked;
                        }
                        else if (propertyDescriptor.PropertyType.BaseType == typeof(Enum) && input is ComboBox)
                        {
                            // The combo holds converter strings built in RefreshControls, so the
                            // same converter turns the selected text back into the enum value.
                            newPropertyValue = propertyDescriptor.Converter.ConvertFrom(null, Thread.CurrentThread.CurrentCulture, ((ComboBox)input).SelectedItem);
                        }
                        else if (propertyDescriptor.PropertyType == typeof(Framework.Imaging.IO.SupportedFormat) && input is ComboBox)
                        {
                            // With no selection this cast yields null, which reaches the
                            // unsupported-type message below.
                            newPropertyValue = (Framework.Imaging.IO.SupportedFormat)((ComboBox)input).SelectedItem;
                        }
                        else if (propertyDescriptor.PropertyType == typeof(DateTime) && input is DateTimePicker)
                        {
                            newPropertyValue = ((DateTimePicker)input).Value;
                        }
                        else if (propertyDescriptor.PropertyType == typeof(Color) && input is ColourControl)
                        {
                            // The text in the colour control is parsed with the property's
                            // converter; on success the control is set from the parsed colour so
                            // its display matches what is stored.
                            try
                            {
                                newPropertyValue = propertyDescriptor.Converter.ConvertFrom(null, Thread.CurrentThread.CurrentCulture, ((ColourControl)p.Control).ColourAsText);
                                ((ColourControl)p.Control).Colour = (Color)newPropertyValue;
                            }
                            catch (Exception)
                            {
                                // A parse failure puts the stored colour back into the control and
                                // returns false without calling SetValue.
                                Color oldColour = (Color)propertyDescriptor.GetValue(_selectedObject);
                                ((ColourControl)p.Control).Colour = oldColour;
                                return false;
                            }
                        }
                        else if (propertyDescriptor.PropertyType == typeof(Font) && input is TextBox)
                        {
                            try
                            {
                                // Parsing and then formatting again rewrites the box with the
                                // converter's own text form of the font.
                                newPropertyValue = propertyDescriptor.Converter.ConvertFrom(null, Thread.CurrentThread.CurrentCulture, ((TextBox)input).Text);
                                ((TextBox)p.Control).Text = p.PropertyDescriptor.Converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, newPropertyValue, typeof(System.String)).ToString();
                            }
                            catch (Exception)
                            {
                                // On a parse failure the box is reset to the stored font's text
                                // and nothing is written.
                                Font oldFont = (Font)propertyDescriptor.GetValue(_selectedObject);
                                ((TextBox)p.Control).Text = p.PropertyDescriptor.Converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, oldFont, typeof(System.String)).ToString();
                                return false;
                            }
                        }
                        else if (propertyDescriptor.PropertyType == typeof(Framework.Common.Types.ScreenMeasurement) && input is ScreenMeasurementControl)
                        {
                            newPropertyValue = ((ScreenMeasurementControl)input).Measurement;
                        }
                        else if (propertyDescriptor.PropertyType == typeof(Framework.Common.Types.PrintMeasurement) && input is PrintMeasurementControl)
                        {
                            newPropertyValue = ((PrintMeasurementControl)input).Measurement;
                        }

                        // SetValue, PropertyChanged handlers and dependency handling all run
                        // inside this try, so an exception from any of them ends in the message
                        // box below.
                        try
                        {
                            // Null here means no branch matched, or a combo with no selection
                            // produced null.
                            if (newPropertyValue != null)
                            {
                                // The value is stored even when it equals the original, so
                                // PropertyChanged is raised on every validation of a matching
                                // control.
                                propertyDescriptor.SetValue(_selectedObject, newPropertyValue);
                                OnPropertyChanged();
                                // Dependencies are applied after the write, using the new value.
                                RefreshPropertyDependencies(p.PropertyDescriptor, newPropertyValue);
                            }
                            else
                            {
                                throw new Exception("Unable to set new property value because the property type is not supported.");
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors are shown to the user and not rethrown, so focus changes and
                            // event handlers continue normally.
                            MessageBox.Show("Unable to set property for the following reason: " + ex.Message);
                        }
                    }
                }
            }

            return bNotBlocked;
        }

        /// <summary>
        /// Applies the IPropertyDependency named by the property's attribute: for the given value
        /// it returns category and property names to enable or disable. Enabling runs before
        /// disabling, so a name in both lists ends up disabled.
        /// </summary>
        private void RefreshPropertyDependencies(PropertyDescriptor descriptor, Object propertyValue)
        {
            Common.PropertyInfo.PropertyInfoAttribute propertyInfoAttribute = GetPropertyInfoAttribute(descriptor);
            if (propertyInfoAttribute != null)
            {
                if (propertyInfoAttribute.PropertyDependency != null)
                {
                    // A new dependency object is created on every call, so the type needs a public
                    // parameterless constructor.
                    Interfaces.Common.IPropertyDependency dependency = (Interfaces.Common.IPropertyDependency)Activator.CreateInstance(propertyInfoAttribute.PropertyDependency);
                    // Handle all the Categories
                    {
                        // Handle the Categories that will be enabled for this Property
                        {
                            // A null array means nothing to enable; names with no matching group
                            // are ignored by SetCategoryEnabledState.
                            string[] categories = dependency.GetCategoriesToEnable(propertyValue);
                            if (categories != null)
                            {
                                foreach (string category in categories)
                                {
                                    // Enable the control and all its child controls
                                    SetCategoryEnabledState(category, true);
                                }
                            }
                        }

                        // Handle the Categories that will be disabled for this Property
                        {
                            // Disabling a category disables its controls panel, which makes every
                            // control inside report Enabled as false.
                            string[] categories = dependency.GetCategoriesToDisable(propertyValue);
                            if (categories != null)
                            {
                                foreach (string category in categories)
                                {
                                    // Disable the control and all its child controls
                                    SetCategoryEnabledState(category, false);
                                }
                            }
                        }
                    }

                    // Handle all the Properties
                    {
                        // Handle the Properties that will be enabled for this Property
                        {
                            // Property names are matched against descriptor names in the
                            // container's ControlsCache.
                            string[] properties = dependency.GetPropertiesToEnable(propertyValue);
                            if (properties != null)
                            {
                                foreach (string property in properties)
                                {
                                    // Enable the control and all its child controls
                                    SetPropertyEnabledState(property, true);
                                }
                            }
                        }

                        // Handle the Properties that will be disabled for this Property
                        {
                            // Runs last, so it overrides any enable of the same property requested
                            // above.
                            string[] properties = dependency.GetPropertiesToDisable(propertyValue);
                            if (properties != null)
                            {
                                foreach (string property in properties)
                                {
                                    // Disable the control and all its child controls
                                    SetPropertyEnabledState(property, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches every control recorded for the property, including its label, post label and
        /// "..." button. A missing container or property name raises KeyNotFoundException, which is
        /// caught and ignored.
        /// </summary>
        private void SetPropertyEnabledState(string propertyName, bool enabled)
        {
            try
            {
                // The container is looked up for the current object, so this only acts on controls
                // built for SelectedObject.
                CollapsibleGroupContainer container = _groupContainerCache[_selectedObject];
                List<Control> groupControlList = container.ControlsCache[propertyName];
                if (groupControlList != null)
                {
                    foreach (Control control in groupControlList)
                    {
                        // Setting Enabled on a control inside a disabled category panel does not
                        // make it usable; the panel's state still applies.
                        control.Enabled = enabled;

                        // If the group is being enabled then we need to make sure any controls in this group
                        // are validated against their propert descriptors. This will also cause a ProperyDependency
                        // value change if its enabled. This is need for situations where a property is configured with
                        // one CollapsibleGroup, when its initally loaded. The CollapsibleGroup might not be visible and
                        // as such any dependent properties won't be updated because their CollapsibleGroup is not enabled.
                        if (enabled == true)
                        {
                            // Because validation can re-apply dependencies, enabling one property
                            // can cascade into enabling or disabling further properties.
                            ValidateControlAndUpdate(control);
                        }
                    }
                }
            }
            catch (KeyNotFoundException) { }
        }

        /// <summary>
        /// Enables or disables a whole category through its controls panel; an unknown name or
        /// uncached object is ignored.
        /// </summary>
        private void SetCategoryEnabledState(string categoryName, bool state)
        {
            try
            {
                CollapsibleGroupContainer container = _groupContainerCache[_selectedObject];

                // The lookup result is cast and checked for null, so a category name that yields
                // no entry is skipped.
                CollapsibleGroupInfo groupInfo = (CollapsibleGroupInfo)container.Categories[categoryName];
                if (groupInfo != null)
                {
                    // Only the panel's Enabled is changed; the Enabled values of the child
                    // controls are left as they were.
                    groupInfo.Group.ControlsPanel.Enabled = state;
                }
            }
            catch (KeyNotFoundException) { }
        }

        /// <summary>
        /// Rebuilds or re-adds the view for SelectedObject. Pending edits are written first, the
        /// panel is cleared, then the cached container is shown or a new one is built; an object
        /// without ICustomTypeDescriptor leaves the panel empty.
        /// </summary>
        private void RefreshControls()
        {
            // Disable the AutoScroll while the controls are rebuilt otherwise the visual control will flicker.
            AutoScroll = false;

            // Layout is suspended for the whole rebuild and resumed once at the end.
            SuspendLayout();

            // Fetch the current property panel font so we can use it for the controls below
            System.Drawing.Font currentFont = Font;

            // Validate the controls before we clear them
            ValidateControls();

            // Clearing removes the controls without disposing them, so a cached container can be
            // added back later.
            _controlsPanel.Controls.Clear();
            // A null object skips to the "no selected object" message.
            if (_selectedObject != null)
            {
                // A cache miss throws KeyNotFoundException, which leads into the build path below.
                try
                {
                    // We have a selected object. Let's see if it has any existing controls in the cache
                    CollapsibleGroupContainer groupContainer = _groupContainerCache[_selectedObject];
                    // Change the size of the CollapsibleGroupContainer to fit the controls panel.
                    groupContainer.Width = _controlsPanel.Size.Width - (_padding * 2);

                    // Position the container in the top left corner.
                    groupContainer.Location = new System.Drawing.Point(_padding, _padding);

                    // Add the container to the controls panel.
                    _controlsPanel.Controls.Add(groupContainer);
                }
                catch (KeyNotFoundException)
                {
                    // We have a selected object. Check that it implements the interface ICustomTypeDescriptor
                    // which is required by the PropertyPanel for all property display. This interface allows the
                    // PropertyPanel to display properties which are assigned as a Browsable property attribute at
                    // runtime.
                    if (ReflectionUtils.ImplementsInterface(_selectedObject, typeof(System.ComponentModel.ICustomTypeDescriptor)) == true)
                    {
                        // Property discovery goes through ICustomTypeDescriptor, so the object
                        // itself decides which descriptors, categories and attributes the panel
                        // sees.
                        PropertyDescriptorCollection properties = ((System.ComponentModel.ICustomTypeDescriptor)_selectedObject).GetProperties();

                        // Initialize Label size/spacing constants
                        int LabelHeight = 25;
                        // Standard row heights: 25 for labels and 21 for single-line inputs;
                        // multiline text boxes override their height later.
                        int ControlHeight = 21;

                        // The container is inset by the padding on each side; with width 300 and
                        // padding 5 it is 290 wide at x 5.
                        CollapsibleGroupContainer groupContainer = new CollapsibleGroupContainer();
                        groupContainer.Location = new System.Drawing.Point(_padding, _padding);
                        groupContainer.Width = _controlsPanel.Size.Width - (_padding * 2);
                        groupContainer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        _controlsPanel.Controls.Add(groupContainer);
                        // Cached before the groups are filled, so validation triggered while
                        // initial values are set (CheckedChanged and SelectedValueChanged are
                        // already wired) can already find the container.
                        _groupContainerCache[_selectedObject] = groupContainer;

                        // Collects the properties whose attribute names a dependency, so their
                        // rules can be applied after every control exists.
                        Dictionary<PropertyDescriptor, object> propertyDescriptorCache = new Dictionary<PropertyDescriptor, object>();

                        // Create the necessary groups
                        foreach (PropertyDescriptor descriptor in properties)
                        {
                            // Groups are made only for writable, browsable properties, so a
                            // category holding only read-only or hidden properties gets no group.
                            if (descriptor.IsReadOnly == false)
                            {
                                if(descriptor.IsBrowsable == true)
                                {
                                    // The first property of a category creates its group; later
                                    // properties reuse it, so groups appear in the order
                                    // categories are first met.
                                    if (groupContainer.Categories.ContainsKey(descriptor.Category) == false)
                                    {
                                        CollapsibleGroup g = new CollapsibleGroup();
                                        g.UpdateFont(currentFont);
                                        g.Title = descriptor.Category;
                                        groupContainer.AddGroup(g);

                                        CollapsibleGroupInfo groupInfo = new CollapsibleGroupInfo();
                                        groupInfo.Group = g;
                                        // Rows inside a group start 5 pixels from the left and at
                                        // the panel padding from the top, and tab order restarts
                                        // at 0 in each group.
                                        int categoryControlPaddingSize = 5;
                                        groupInfo.NextControlLocation = new System.Drawing.Point(categoryControlPaddingSize, _padding);
                                        groupInfo.NextControlTabIndex = 0;
                                        groupContainer.Categories.Add(descriptor.Category, groupInfo);
                                    }
                                }
                            }
                        }

                        // Populate all the collapsible categorized groups
                        if (groupContainer.Categories.Count > 0)
                        {
                            // Every descriptor gets an entry in ControlsCache, even those that end
                            // up with no control, so dependency rules can name any property.
                            foreach (PropertyDescriptor descriptor in properties)
                            {
                                // The item records the owning instance and descriptor; its Control
                                // is filled in by AddStandardInputControl.
                                PropertyPanelItem item = new PropertyPanelItem(null, _selectedObject, descriptor, null);
                                List<Control> descriptorComponents = new List<Control>();
                                // ControlsCache is keyed by descriptor name; two descriptors with
                                // the same name would make this Add throw.
                                groupContainer.ControlsCache.Add(descriptor.Name, descriptorComponents);
                                // Descriptors whose category has no group yield null here and get
                                // no controls.
                                CollapsibleGroupInfo groupInfo = (CollapsibleGroupInfo)groupContainer.Categories[descriptor.Category];
                                if (groupInfo != null)
                                {
                                    CollapsibleGroup group = groupInfo.Group;
                                    bool password = false;
                                    bool multiline = false;
                                    // Defaults used when the property has no
                                    // PropertyInfoAttribute: a 0 to 100 range stepping by 1, no
                                    // mask, single line, no post label, no hint.
                                    decimal min = 0;
                                    decimal max = 100;
                                    decimal increment = 1;
                                    string postLabel = "";
                                    Type userInterfaceHint = null;

                                    bool customEditor = false;
                                    GalsaDex.Framework.Common.PropertyInfo.PropertyInfoAttribute att = GetPropertyInfoAttribute(item.PropertyDescriptor);
                                    if (att != null)
                                    {
                                        password = att.Password;
                                        multiline = att.Multiline;
                                        // The attribute's numeric limits are converted to decimal
                                        // because NumericUpDown and the measurement controls take
                                        // decimal ranges.
                                        min = (decimal)att.NumericMin;
                                        max = (decimal)att.NumericMax;
                                        increment = (decimal)att.NumericInterval;
                                        postLabel = att.PostLabel;
                                        userInterfaceHint = att.UserInterfaceHintType;
                                    }

                                    // Initialize Control size/spacing constants
                                    int ControlWidth = group.ControlsPanel.Size.Width;
                                    // The "..." button is 20 wide and the post label sits 2 pixels
                                    // after the input.
                                    int ButtonControlWidth = 20;
                                    int Spacing = 2;
                                    Label postLabelControl = null;
                                    int postLabelControlWidth = 0;
                                    
                                    // If the property has a post label
                                    {
                                        // A post label shrinks the input by its preferred width
                                        // plus spacing: a label 30 wide on a 280-wide panel leaves
                                        // 280 - 32 = 248.
                                        if (postLabel.Length > 0)
                                        {
                                            postLabelControl = new Label();
                                            postLabelControl.Size = new System.Drawing.Size(1, ControlHeight);
                                            postLabelControl.Font = currentFont;
                                            postLabelControl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                                            postLabelControl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                                            postLabelControl.AutoSize = true;
                                            postLabelControl.Text = postLabel;

                                            // PreferredWidth is read after the text and font are
                                            // set, so it reflects the real text width.
                                            postLabelControlWidth = postLabelControl.PreferredWidth + Spacing;
                                            ControlWidth = ControlWidth - postLabelControlWidth;
                                        }
                                    }

                                    // Create the controls to edit the property type
                                    if (descriptor.IsReadOnly == false)
                                    {
                                        // Only writable, browsable properties get an input; other
                                        // descriptors are passed over after their empty
                                        // ControlsCache entry is added.
                                        if (descriptor.IsBrowsable == true)
                                        {
                                            object descriptorValue = descriptor.GetValue(_selectedObject);
                                            // The runtime type of the current value picks the
                                            // editor, or the declared type when the value is null,
                                            // while ValidateControlAndUpdate matches on
                                            // the declared PropertyType. Both have to agree for an
                                            // edit to be stored.
                                            Type descriptorType = descriptorValue != null ? descriptorValue.GetType() : descriptor.PropertyType;

                                            Interfaces.Common.IUserInterfaceHint hint = null;
                                            // A new hint object is created here;
                                            // editorButton_Click creates its own when the button
                                            // is clicked.
                                            if (userInterfaceHint != null)
                                            {
                                                hint = (Interfaces.Common.IUserInterfaceHint)Activator.CreateInstance(userInterfaceHint);
                                            }

                                            // Determine here if a custom button needs to be placed beside the property editor
                                            // if its an editable property. Custom editors are available for the following property types
                                            // 1) System.Drawing.Color
                                            // 2) System.Drawing.Font
                                            // 3) Any property whose user interface hint has a custom editor

                                            if (hint != null && hint.HasCustomEditor == true || (descriptorType.Equals(typeof(Color)) == true || descriptorType.Equals(typeof(Font)) == true))
                                            {
                                                customEditor = true;
                                            }

                                            // customEditor is true when the hint reports a custom
                                            // editor or the value is a Color or Font (&& binds
                                            // before ||); the button then takes 20 pixels from the
                                            // input.
                                            if (customEditor == true)
                                            {
                                                ControlWidth = ControlWidth - ButtonControlWidth;
                                            }

                                            // Stays null for value types that none of the branches
                                            // below handle.
                                            Control control = null;

                                            // Label Position X = 0, Y = 0
                                            if (descriptorType.Equals(typeof(bool)) == false)
                                            {
                                                // Add the label for the selector input
                                                Label label = AddPropertyLabel(
                                                    descriptor.DisplayName,
                                                    descriptor.Description,
                                                    currentFont,
                                                    groupInfo,
                                                    LabelHeight,
                                                    descriptorComponents);

                                                // The label's height after AutoSize moves the row
                                                // down: with padding 5 and a 25-high label at y 5,
                                                // the input goes at y 30.
                                                groupInfo.NextControlLocation = new System.Drawing.Point(groupInfo.NextControlLocation.X, groupInfo.NextControlLocation.Y + label.Height);
                                            }

                                            // A drop-down hint wins over every type branch, so
                                            // even a string property shows a fixed list when the
                                            // hint asks for one.
                                            if (hint != null && hint.IsDropDownSelector == true)
                                            {
                                                // Combo box drop down selector
                                                control = AddStandardInputControl(new ComboBox(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((ComboBox)control).DropDownStyle = ComboBoxStyle.DropDownList;
                                                // SelectedValueChanged is already wired, so a
                                                // selection made while filling the combo writes that
                                                // value back straight away.
                                                hint.PopulateCombo((ComboBox)control, descriptorValue);
                                            }
                                            else if (descriptorType.Equals(typeof(string)) == true)
                                            {
                                                // TextBox single-line/multiline or masked input
                                                control = AddStandardInputControl(new TextBox(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((TextBox)control).Text = Convert.ToString(descriptorValue);
                                                ((TextBox)control).AllowDrop = true;
                                                ((TextBox)control).DragEnter += new DragEventHandler(PropertyPanel_TextBox_DragEnter);
                                                ((TextBox)control).DragDrop += new DragEventHandler(PropertyPanel_TextBox_DragDrop);
                                                ((TextBox)control).ContextMenuStrip = _dummyContextMenu;

                                                // Multiline boxes are 80 high instead of 21, and the
                                                // next row is placed below that larger height.
                                                if (multiline == true)
                                                {
                                                    ((TextBox)control).Multiline = true;
                                                    ((TextBox)control).Height = 80;
                                                    ((TextBox)control).ScrollBars = ScrollBars.Vertical;
                                                    ((TextBox)control).WordWrap = true;
                                                }
                                                // The password character only masks the display; the
                                                // stored value is the plain text.
                                                if (password == true)
                                                {
                                                    ((TextBox)control).PasswordChar = '●';
                                                }

                                                // Only a hint can make the box read-only; a
                                                // read-only box gets no variable menu and accepts no
                                                // drops.
                                                if (hint != null)
                                                {
                                                    ((TextBox)control).ReadOnly = hint.IsReadOnly;
                                                }

                                                // Right-click opens the variable menu only for
                                                // editable boxes, and the empty context strip keeps
                                                // the default edit menu from appearing.
                                                if (((TextBox)control).ReadOnly == false)
                                                {
                                                    ((TextBox)control).MouseUp += new MouseEventHandler(PropertyPanel_TextBox_MouseUp);
                                                }
                                            }
                                            else if (descriptorType.Equals(typeof(int)) == true || descriptorType.Equals(typeof(float)) == true || descriptorType.Equals(typeof(long)) == true)
                                            {
                                                // NumericUpDown
                                                control = AddStandardInputControl(new NumericUpDown(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((NumericUpDown)control).Minimum = min;
                                                ((NumericUpDown)control).Maximum = max;
                                                ((NumericUpDown)control).Increment = increment;
                                                ((NumericUpDown)control).ContextMenuStrip = _dummyContextMenu;

                                                // Minimum and Maximum are already set above.
                                                // NumericUpDown throws ArgumentOutOfRangeException
                                                // when Value is outside that range. Without a
                                                // PropertyInfoAttribute the range is 0 to 100, so for
                                                // an int the range is first widened to include the
                                                // stored value.
                                                if (descriptorType.Equals(typeof(int)) == true)
                                                {
                                                    ((NumericUpDown)control).Minimum = Math.Min(min, (int)descriptorValue);
                                                    ((NumericUpDown)control).Maximum = Math.Max(max, (int)descriptorValue);
                                                    ((NumericUpDown)control).Value = (int)descriptorValue;
                                                    ((NumericUpDown)control).DecimalPlaces = 0;
                                                }
                                                else if (descriptorType.Equals(typeof(float)) == true)
                                                {
                                                    ((NumericUpDown)control).Value = (decimal)(float)descriptorValue;
                                                    ((NumericUpDown)control).DecimalPlaces = 2;
                                                }
                                                else if (descriptorType.Equals(typeof(long)) == true)
                                                {
                                                    ((NumericUpDown)control).Value = (decimal)(long)descriptorValue;
                                                    ((NumericUpDown)control).DecimalPlaces = 0;
                                                }
                                            }
                                            else if (descriptorType.Equals(typeof(bool)) == true)
                                            {
                                                // Checkbox
                                                control = AddStandardInputControl(new CheckBox(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((CheckBox)control).Checked = (bool)descriptorValue;
                                                ((CheckBox)control).FlatStyle = FlatStyle.System;
                                                ((CheckBox)control).Text = descriptor.DisplayName;
                                            }
                                            else if (descriptorType.BaseType.Equals(typeof(Enum)) == true)
                                            {
                                                // Combo Box
                                                control = AddStandardInputControl(new ComboBox(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((ComboBox)control).DropDownStyle = ComboBoxStyle.DropDownList;
                                                // Items are the converter's text forms, so
                                                // ValidateControlAndUpdate must use the same
                                                // converter to turn the selection back into the
                                                // enum.
                                                Array enumerations = Enum.GetValues(descriptorType);
                                                // Items follow Enum.GetValues order; setting
                                                // SelectedItem afterwards raises
                                                // SelectedValueChanged and stores that value at
                                                // build time.
                                                foreach (Enum enumerated in enumerations)
                                                {
                                                    ((ComboBox)control).Items.Add(descriptor.Converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, enumerated, typeof(System.String)).ToString());
                                                }

                                                ((ComboBox)control).SelectedItem = descriptor.Converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, descriptorValue, typeof(System.String)).ToString();
                                            }
                                            else if (descriptorType.Equals(typeof(Color)) == true)
                                            {
                                                // Colour input
                                                control = AddStandardInputControl(new ColourControl(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((ColourControl)control).Colour = (System.Drawing.Color)descriptorValue;
                                            }
                                            else if (descriptorType.Equals(typeof(Font)) == true)
                                            {
                                                // Font input
                                                control = AddStandardInputControl(new TextBox(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                // Font properties are edited as text through the
                                                // font converter; ValidateControlAndUpdate parses
                                                // the box with the same converter.
                                                string fontText = descriptor.Converter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, descriptorValue, typeof(System.String)).ToString();
                                                control.Text = fontText;
                                            }
                                            else if (descriptorType.Equals(typeof(Common.Types.ScreenMeasurement)) == true)
                                            {
                                                // The measurement controls take the same range and
                                                // step as numeric inputs, from the attribute or the
                                                // defaults.
                                                control = AddStandardInputControl(new ScreenMeasurementControl(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((ScreenMeasurementControl)control).Minimum = min;
                                                ((ScreenMeasurementControl)control).Maximum = max;
                                                ((ScreenMeasurementControl)control).Increment = increment;
                                                ((ScreenMeasurementControl)control).Measurement = (Common.Types.ScreenMeasurement)descriptorValue;
                                            }
                                            else if (descriptorType.Equals(typeof(Common.Types.PrintMeasurement)) == true)
                                            {
                                                // The print variant is set up exactly like the
                                                // screen measurement control.
                                                control = AddStandardInputControl(new PrintMeasurementControl(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((PrintMeasurementControl)control).Minimum = min;
                                                ((PrintMeasurementControl)control).Maximum = max;
                                                ((PrintMeasurementControl)control).Increment = increment;
                                                ((PrintMeasurementControl)control).Measurement = (Common.Types.PrintMeasurement)descriptorValue;
                                            }
                                            else if (descriptorType.Equals(typeof(Framework.Common.Video.Avi.AVICOMPRESSOPTIONS)) == true)
                                            {
                                                // AVI settings cannot be typed; the box is read-only
                                                // and shows only a summary.
                                                control = AddStandardInputControl(new TextBox(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((TextBox)control).ReadOnly = true;
                                                // Shown the same way as editorButton_Click does
                                                // after an edit, so both places agree: 0 means "No
                                                // Compression", 7500 means "75%".
                                                Common.Video.Avi.AVICOMPRESSOPTIONS avi = (Common.Video.Avi.AVICOMPRESSOPTIONS)descriptorValue;
                                                if (avi.dwQuality == 0)
                                                {
                                                    control.Text = "No Compression";
                                                }
                                                else
                                                {
                                                    int percent = (int)avi.dwQuality / 100;
                                                    control.Text = percent.ToString() + "%";
                                                }
                                            }
                                            else if (descriptorType.Equals(typeof(DateTime)) == true)
                                            {
                                                // The short date format shows only the date part,
                                                // and the value is the stored DateTime.
                                                control = AddStandardInputControl(new DateTimePicker(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((DateTimePicker)control).Format = DateTimePickerFormat.Short;
                                                ((DateTimePicker)control).Value = (DateTime)descriptorValue;
                                            }
                                            else if (descriptorType.Equals(typeof(Framework.Imaging.IO.SupportedFormat)) == true)
                                            {
                                                // The combo lists formats filtered by the hint; with
                                                // neither the saving nor the opening hint it stays
                                                // empty.
                                                control = AddStandardInputControl(new ComboBox(), currentFont, item, groupInfo, ControlWidth, ControlHeight, descriptor, descriptorComponents);
                                                ((ComboBox)control).DropDownStyle = ComboBoxStyle.DropDownList;
                                                // The format list is the one created with the panel,
                                                // so every property of this type shares the same
                                                // format objects.
                                                foreach (Framework.Imaging.IO.SupportedFormat format in _supportedFormats.Formats)
                                                {
                                                    // A saving hint keeps only formats that can save; an
                                                    // opening hint keeps only formats that can open.
                                                    if (
                                                        (userInterfaceHint == typeof(GalsaDex.Framework.Common.UserInterfaceHints.FormatForSavingHint) && format.CanSave == true) ||
                                                        (userInterfaceHint == typeof(GalsaDex.Framework.Common.UserInterfaceHints.FormatForOpeningHint) && format.CanOpen == true)
                                                        )
                                                    {
                                                        ((ComboBox)control).Items.Add(format);

                                                        // The stored format is compared with each listed
                                                        // format using Equals, and a match becomes the
                                                        // selection.
                                                        Imaging.IO.SupportedFormat comboFormat = (Imaging.IO.SupportedFormat)descriptorValue;
                                                        if (comboFormat.Equals(format) == true)
                                                        {
                                                            ((ComboBox)control).SelectedItem = format;
                                                        }
                                                    }
                                                }
                                            }

                                            // With no control the row advance below is skipped, so
                                            // the next property's label starts right under this
                                            // property's label.
                                            if (control == null)
                                            {
                                                continue;
                                            }

                                            // The post label goes 2 pixels after the input at the
                                            // input's y.
                                            if (postLabelControl != null)
                                            {
                                                // With the input at x 5 and 218 wide, the post label
                                                // starts at 5 + 218 + 2 = 225.
                                                postLabelControl.Location = new System.Drawing.Point(control.Location.X + control.Width + Spacing, groupInfo.NextControlLocation.Y);
                                                group.ControlsPanel.Controls.Add(postLabelControl);
                                                descriptorComponents.Add(postLabelControl);
                                            }

                                            // Tab indexes grow per input and per button in the
                                            // order rows are built, so Tab follows the visual
                                            // order inside a group.
                                            groupInfo.NextControlTabIndex = groupInfo.NextControlTabIndex + 1;
                                            if (customEditor == true)
                                            {
                                                Button button = new Button();
                                                // The button sits after the input and any post
                                                // label: x 5, width 218 and post label width 32 put
                                                // it at 255, ending at 275 inside a 280-wide panel.
                                                button.Location = new System.Drawing.Point(control.Location.X + control.Width + postLabelControlWidth, groupInfo.NextControlLocation.Y);
                                                button.Size = new System.Drawing.Size(ButtonControlWidth, ControlHeight);
                                                button.Click += new EventHandler(editorButton_Click);
                                                button.Text = "...";
                                                button.Font = currentFont;
                                                button.TabIndex = groupInfo.NextControlTabIndex;
                                                button.FlatStyle = FlatStyle.System;
                                                // Sharing the item lets editorButton_Click reach
                                                // both the descriptor and the input control.
                                                button.Tag = item;
                                                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                                                group.ControlsPanel.Controls.Add(button);
                                                descriptorComponents.Add(button);
                                                groupInfo.NextControlTabIndex = groupInfo.NextControlTabIndex + 1;
                                            }
                                            // The next row starts below the input plus padding: an
                                            // input at y 30 that is 21 high moves the next label
                                            // to y 56 with padding 5.
                                            groupInfo.NextControlLocation = new System.Drawing.Point(groupInfo.NextControlLocation.X, groupInfo.NextControlLocation.Y + control.Height + _padding);

                                            // Only properties whose attribute names a dependency
                                            // are kept for the second pass.
                                            if (att != null && att.PropertyDependency != null)
                                            {
                                                propertyDescriptorCache.Add(descriptor, new ControlValuePair(control, descriptorValue));
                                            }
                                        }
                                    }
                                }
                            }

                            // The following enables/disables any controls based on their IPropertyDependency implementation values.
                            // These dependencies are not in the Property.UserInterfaceHint have been parsed whcih is why we need
                            // to pass them through to a second parsing step here. This step is especially important when working
                            // with controls which have IPropertyDependency implementations, but which themselve define other IUserInterfaceHint
                            // mechanisms
                            foreach (PropertyDescriptor descriptor in propertyDescriptorCache.Keys)
                            {
                                // The saved value is the one read at build time; edits made during
                                // the build already applied their own dependencies through
                                // validation.
                                ControlValuePair propertyControl = (ControlValuePair)propertyDescriptorCache[descriptor];
                                // Enabled also reflects the parent panels, so properties in a
                                // category disabled by an earlier rule are skipped here.
                                if (propertyControl.Control.Enabled == true)
                                {
                                    // Applies the rule now that every property's controls are in
                                    // ControlsCache, so names not yet built during the first pass
                                    // are reached.
                                    RefreshPropertyDependencies(descriptor, propertyControl.PropertyValue);
                                }
                            }

                            // Do a final refresh layout on the CollapsibleGroupContainer
                            foreach (String categoryName in groupContainer.Categories.Keys)
                            {
                                // Runs after every control is added, so each group's final layout
                                // sees its complete set of controls.
                                CollapsibleGroupInfo informational = (CollapsibleGroupInfo)groupContainer.Categories[categoryName];
                                informational.Group.InitLayout(true);
                            }
                        }
                        else
                        {
                            // Reached when no writable, browsable property exists; the empty
                            // container is removed from the panel and from the cache, so the
                            // object is rebuilt on its next refresh.
                            _controlsPanel.Controls.Clear();
                            _groupContainerCache.Remove(_selectedObject);
                            Label messageLabel = new Label();
                            messageLabel.Text = _noPropertiesMessage;
                            messageLabel.Location = new System.Drawing.Point(0, 0);
                            // The size is irrelevant because Dock.Fill stretches the label over
                            // the panel, and centring puts the message in the middle.
                            messageLabel.Size = new System.Drawing.Size(1, 1);
                            messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                            messageLabel.Font = currentFont;
                            messageLabel.ForeColor = this.ForeColor;
                            messageLabel.Dock = DockStyle.Fill;
                            _controlsPanel.Controls.Add(messageLabel);
                        }
                    }
                }
            }
            else
            {
                // With nothing selected the panel shows only the configured message; nothing is
                // cached.
                _controlsPanel.Controls.Clear();
                Label messageLabel = new Label();
                messageLabel.Text = _noSelectedObjectMessage;
                messageLabel.Location = new System.Drawing.Point(0, 0);
                messageLabel.Size = new System.Drawing.Size(1, 1);
                messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                messageLabel.Font = currentFont;
                messageLabel.ForeColor = this.ForeColor;
                messageLabel.Dock = DockStyle.Fill;
                _controlsPanel.Controls.Add(messageLabel);
            }

            // Passing true makes the pending layout run at once for all the controls added above.
            ResumeLayout(true);
        }

        /// <summary>
        /// Adds a new Label object to the property panel.
        /// </summary>
        /// <param name="propertyDisplayName">Text for the label</param>
        /// <param name="propertyDescription">Text for the label's tool tip</param>
        /// <param name="font">Font</param>
        /// <param name="categoryGroupInfo">Category group info</param>
        /// <param name="height">Height of the label.</param>
        /// <param name="propertyControls">List of property components</param>
        /// <returns>Returns a label representing the parameters passwed in</returns>
        private Label AddPropertyLabel(
            string propertyDisplayName,
            string propertyDescription,
            Font font,
            CollapsibleGroupInfo categoryGroupInfo,
            int height,
            List<Control> propertyControls)
        {
            // Places the label at the group's next row position and registers it with the
            // property's controls so dependency rules enable and disable it too.
            string text = propertyDisplayName;
            Label label = new Label();
            label.Location = new System.Drawing.Point(categoryGroupInfo.NextControlLocation.X, categoryGroupInfo.NextControlLocation.Y);
            // AutoSize resizes the label to its text, so the 1-pixel width is replaced and the
            // caller reads the resulting Height.
            label.Size = new System.Drawing.Size(1, height);
            label.TabIndex = 0;
            label.Text = text;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label.Font = font;
            label.ForeColor = this.ForeColor;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The description is wrapped at 50 before it becomes the tooltip, so long descriptions
            // show as several lines.
            _toolTip.SetToolTip(label, StringUtils.WrapText(propertyDescription, 50));
            categoryGroupInfo.Group.ControlsPanel.Controls.Add(label);
            propertyControls.Add(label);

            return label;
        }

        /// <summary>
        /// Adds a standard input control to a category group.
        /// </summary>
        /// <param name="control">Control that is being added</param>
        /// <param name="font">Font to assign to the control</param>
        /// <param name="item">PropertyPanelItem object implementation of property</param>
        /// <param name="categoryGroupInfo">Category group info</param>
        /// <param name="width">Width of the control</param>
        /// <param name="height">Height of the control</param>
        /// <param name="descriptor">Property descriptor of the owner class</param>
        /// <param name="propertyControls">List of property components</param>
        /// <returns>Control to that is being added</returns>
        private Control AddStandardInputControl(
            Control control,
            Font font,
            PropertyPanelItem item,
            CollapsibleGroupInfo categoryGroupInfo,
            int width,
            int height,
            PropertyDescriptor descriptor,
            List<Control> propertyControls)
        {
            // The exact control type picks the trigger: CheckBox and ComboBox write on every
            // change, any other control writes when focus leaves it and Validated fires.
            if (control.GetType() == typeof(CheckBox))
            {
                CheckBox checkbox = (CheckBox)control;
                // The handler is attached before the caller sets Checked, so an initial value of
                // true is written back during the build.
                checkbox.CheckedChanged += new EventHandler(this.propertyInput_Validated);
                checkbox.BackColor = System.Drawing.Color.Lavender;
                // Check boxes get no separate label, so the description tooltip is put on the box
                // itself.
                _toolTip.SetToolTip(checkbox, StringUtils.WrapText(descriptor.Description, 50));
            }
            else if (control.GetType() == typeof(ComboBox))
            {
                ComboBox combo = (ComboBox)control;
                // Selection changes write at once, including selections made from code while the
                // combo is being filled.
                combo.SelectedValueChanged += new EventHandler(this.propertyInput_Validated);
            }
            else
            {
                // Relies on CausesValidation, set below, so leaving the control runs validation
                // and then Validated.
                control.Validated += new EventHandler(propertyInput_Validated);
            }

            // Stores the input on the shared item, so the "..." button and validation reach the
            // same control.
            item.Control = control;
            // The width is reduced by padding on both sides: 228 passed in with padding 5 gives a
            // 218-wide control.
            control.Size = new System.Drawing.Size(width - (_padding * 2), height);
            control.CausesValidation = true;
            control.GotFocus += new EventHandler(propertyInput_GotFocus);
            // The tag ties the control to its descriptor and owning instance;
            // ValidateControlAndUpdate depends on it.
            control.Tag = item;
            control.Location = new System.Drawing.Point(categoryGroupInfo.NextControlLocation.X, categoryGroupInfo.NextControlLocation.Y);
            // Uses the group's current tab index; the caller advances it after this returns.
            control.TabIndex = categoryGroupInfo.NextControlTabIndex;
            control.Font = font;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            categoryGroupInfo.Group.ControlsPanel.Controls.Add(control);
            propertyControls.Add(control);

            return control;
        }

        /// <summary>
        /// Keeps the inner panel as wide as the control and 32 pixels shorter than it.
        /// </summary>
        private void PropertyPanel_Resize(object sender, EventArgs e)
        {
            _controlsPanel.Width = this.Width;
            _controlsPanel.Height = this.Height - 32;
        }

        /// <summary>
        /// The variable list is rebuilt each time the menu opens, so variables added since the last
        /// time appear.
        /// </summary>
        private void _insertVariableMenu_Opened(object sender, EventArgs e)
        {
            RefreshVariablesToInsert();
        }

        /// <summary>
        /// Remembers which text box was right-clicked in the menu's Tag; the variable items and the
        /// path builder item both write into that box.
        /// </summary>
        private void PropertyPanel_TextBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                _insertVariableMenu.Tag = sender;
                // The menu opens at the mouse position relative to the clicked box.
                _insertVariableMenu.Show((Control)sender, e.X, e.Y);
            }
        }

        /// <summary>
        /// Replaces the submenu with one item per variable name; with no variable store set the
        /// submenu stays empty.
        /// </summary>
        private void RefreshVariablesToInsert()
        {
            _insertVariableMenuItem.DropDownItems.Clear();
            if (_variables != null)
            {
                List<string> variableNames = new List<string>();
                foreach (Framework.Interfaces.WorkFlowManagement.IVariable var in _variables)
                {
                    variableNames.Add(var.Name);
                }

                // Names are sorted so the menu order does not depend on the store's order;
                // duplicates are kept.
                variableNames.Sort();

                foreach (string varName in variableNames)
                {
                    // Each item shows and inserts the name in square brackets: a variable named
                    // Width inserts "[Width]".
                    ToolStripMenuItem variableNameMenuItem = new ToolStripMenuItem("[" + varName + "]");
                    variableNameMenuItem.Tag = variableNameMenuItem.Text;
                    variableNameMenuItem.Click += new EventHandler(insertVariableMenuItem_Click);

                    _insertVariableMenuItem.DropDownItems.Add(variableNameMenuItem);
                }
            }
        }

        /// <summary>
        /// Inserts the bracketed name at the caret of the box stored in the menu's Tag, or replaces
        /// its selection.
        /// </summary>
        private void insertVariableMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            TextBox tb = (TextBox)_insertVariableMenu.Tag;
            InsertText(tb, item.Tag.ToString());
        }

        /// <summary>
        /// Sends the right-clicked box to PathBuilderClicked handlers so they can write a path into
        /// it.
        /// </summary>
        private void _pathBuilderMenuItem_Click(object sender, EventArgs e)
        {
            OnPathBuilderClicked((TextBox)_insertVariableMenu.Tag);
        }
    }
}
