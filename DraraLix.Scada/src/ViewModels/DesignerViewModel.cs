/*
 * Drives the screen designer. It turns the elements stored on a Screen entity into WPF controls on
 * a Canvas, and it lets the user add, copy, select and delete controls while a property grid shows
 * per-type property lists. Setting DesignScreen rebuilds the canvas from the screen's Controls
 * collection. Each Create method adds its new entity to that same collection before wrapping it in
 * a control, so the entity list and the canvas change together. A toolbar of menu items is built
 * once and published through the event aggregator on navigation; its items send control type names
 * or image file paths to AddScadaControlCommand, which dispatches on that string. Edits to the
 * selected control, confirmed deletions and changed backgrounds set the dirty flag and re-evaluate
 * SaveCommand, and the designer canvas must be assigned before a screen is set or a control is
 * added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Infragistics.Controls.Menus;
using DraraLix.Common.Events;
using System.Windows.Controls;
using DraraLix.Scada.Controls;
using Xceed.Wpf.Toolkit.PropertyGrid;
using DraraLix.Common.Messages;
using DraraLix.Scada.Interfaces;
using DraraLix.DataLayer.EfClasses;
using System.Windows;
using System.Windows.Media;
using DraraLix.DataLayer.Helpers;
using System.Windows.Media.Imaging;
using DraraLix.DataLayer.DataClasses;
using DialogResult = System.Windows.Forms.DialogResult;
using DraraLix.Common.ExtensionMethods;
using DraraLix.Common.Helpers;
using DraraLix.Licensing;

namespace DraraLix.Scada.ViewModels
{
    using Resources = DraraLix.Resources.Scada;

    /// <summary>
    /// Members this class uses but does not declare come from ScreensViewModel, since the class is
    /// not partial: Screen, SaveCommand, _dataIsDirty, _dbContext, _license, _ag and ReloadData.
    /// Prism calls the INavigationAware members below when the designer view is entered or left.
    /// </summary>
    public class DesignerViewModel:ScreensViewModel, IDesignerViewModel, IScreensViewModel, INavigationAware
    {
        #region Private fields

        /// <summary>
        /// Stays null until the first OnNavigatedTo calls BuildToolbar, then keeps the same
        /// collection for the life of the view model. RefreshOtherImages looks up entries in it, so
        /// it expects the toolbar to exist already.
        /// </summary>
        ObservableCollection<XamMenuItem> _toolbarItems;

        /// <summary>
        /// Filled by BuildScreen and AddScadaControl. The order of its children sets the stacking,
        /// and image and device controls are kept at the front of the list so they draw beneath the
        /// rest.
        /// </summary>
        Canvas _designerCanvas;
        /// <summary>
        /// Running number used to name new controls Control_1, Control_2 and so on. Each Create
        /// method increments it before using it, and OnNavigatedFrom resets it to zero.
        /// </summary>
        int _newControlsCounter;

        /// <summary>
        /// Rebuilt by the SelectedDesignControl setter on every selection change, and null while
        /// nothing is selected.
        /// </summary>
        PropertyDefinitionCollection _propertyDefinitions;

        /// <summary>
        /// Holds the background image shown behind the canvas. BuildScreen and EditBackground take
        /// it from DesignScreen.BackgroundImage, and OnNavigatedFrom sets it to null.
        /// </summary>
        BitmapImage _designBackground;
        /// <summary>
        /// The control whose IsSelected flag is on and whose PropertyChanged event this view model
        /// is subscribed to; the setter keeps those two facts in step.
        /// </summary>
        ScadaControl _selectedDesignControl;

        #endregion

        #region Public constructor

        /// <summary>
        /// The command predicates read DesignScreen and SelectedDesignControl, so the setters of
        /// those two properties call RaiseCanExecuteChanged to refresh the buttons.
        /// ClearSelectedItems and RefreshOtherImages have no predicate and are always enabled.
        /// </summary>
        public DesignerViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // initialize commands
            AddScadaControlCommand = new DelegateCommand<string>(AddScadaControl, (contr) => DesignScreen != null);
            // The predicate ignores the command parameter and only checks that something is
            // selected; DeleteScadaControl then acts on whichever control is passed in.
            DeleteScadaControlCommand = new DelegateCommand<ScadaControl>(DeleteScadaControl, (contr) => SelectedDesignControl != null);
            ClearSelectedItemsCommand = new DelegateCommand(ClearSelectedItems);
            EditBackgroundCommand = new DelegateCommand(EditBackground, () => DesignScreen != null);
            RefreshOtherImagesCommand = new DelegateCommand(RefreshOtherImages);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the list with toolbar items
        /// </summary>
        public ObservableCollection<XamMenuItem> ToolbarItems
        {
            // Null until OnNavigatedTo has run BuildToolbar once; after that the same collection
            // is returned and RefreshOtherImages modifies it in place.
            get { return _toolbarItems; }
        }

        /// <summary>
        /// Gets or sets the design screen
        /// </summary>
        public Screen DesignScreen
        {
            // DesignScreen is another name for the inherited Screen property, so both names always
            // refer to the same entity.
            get { return Screen; }
            set
            {
                // The screen is stored before BuildScreen runs because BuildScreen reads it back
                // through DesignScreen. Assigning null skips the rebuild and leaves the current
                // canvas children in place.
                Screen = value;

                if (DesignScreen != null)
                    BuildScreen();
                OnPropertyChanged(() => DesignScreen);
                // Adding controls and editing the background both need a screen, so those two
                // buttons are re-evaluated after every assignment, including an assignment of
                // null.
                AddScadaControlCommand.RaiseCanExecuteChanged();
                EditBackgroundCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets or sets the canvas displayed on design surface
        /// </summary>
        public Canvas DesignerCanvas
        {
            get { return _designerCanvas; }
            set
            {
                SetProperty(ref _designerCanvas, value, "DesignerCanvas");
            }
        }

        /// <summary>
        /// Gets or sets the design background
        /// </summary>
        public BitmapImage DesignBackground
        {
            get { return _designBackground; }
            set
            {
                // Any binding on this property is notified through SetProperty, so the background
                // behind the canvas updates as soon as BuildScreen or EditBackground assigns a new
                // image.
                SetProperty(ref _designBackground, value, "DesignBackground");
            }
        }

        /// <summary>
        /// Gets or sets the pointer position over the design canvas, as the designer view tracks it
        /// </summary>
        public Point coordenadas { get; set; }

        /// <summary>
        /// Gets or sets the selected design control
        /// </summary>
        public ScadaControl SelectedDesignControl
        {
            get { return _selectedDesignControl; }
            set
            {
                // Assigning the control that is already selected does nothing, so the
                // PropertyChanged handler is never attached twice to the same control and the
                // property grid is not rebuilt needlessly.
                if (!Object.Equals(_selectedDesignControl, value))
                {
                    if (_selectedDesignControl != null)
                    {
                        // The handler is detached from the old control before the field changes,
                        // so later edits to a previously selected control no longer mark the
                        // screen dirty; its IsSelected flag is turned off at the same time.
                        SelectedDesignControl.PropertyChanged -= SelectedDesignControl_PropertyChanged;
                        _selectedDesignControl.IsSelected = false;
                    }

                    // SetProperty replaces the field here, so the code below works on the new
                    // control, or on null when the selection is being cleared.
                    SetProperty(ref _selectedDesignControl, value);

                    if (_selectedDesignControl != null)
                    {
                        _selectedDesignControl.IsSelected = true;
                        SelectedDesignControl.PropertyChanged += SelectedDesignControl_PropertyChanged;
                    }

                    // The property list is rebuilt after the field holds the new control because
                    // CreatePropertyDefinitionCollection reads SelectedDesignControl; clearing the
                    // selection therefore yields a null collection.
                    PropertyDefinitions = CreatePropertyDefinitionCollection();
                    OnPropertyChanged(() => SelectedDesignControl);
                    // The delete button depends on the selection, so its enabled state is
                    // refreshed on every change, including when the selection is cleared after a
                    // delete.
                    DeleteScadaControlCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the property definition collection 
        /// used for binding to the properties grid
        /// </summary>
        public PropertyDefinitionCollection PropertyDefinitions
        {
            get { return _propertyDefinitions; }
            // Only the selection logic replaces this collection; views bind to it but cannot
            // assign it.
            private set
            {
                SetProperty(ref _propertyDefinitions, value);
            }
        }
        public DelegateCommand<string> AddScadaControlCommand { get; private set; }
        public DelegateCommand<ScadaControl> DeleteScadaControlCommand { get; private set; }
        public DelegateCommand ClearSelectedItemsCommand { get; private set; }
        public DelegateCommand EditBackgroundCommand { get; private set; }
        public DelegateCommand RefreshOtherImagesCommand { get; private set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Called on every navigation to the designer, but it builds the menus only the first time.
        /// The order of the Add calls is the left-to-right order of the five toolbar menus, and
        /// RefreshOtherImages later finds one of them by its Name.
        /// </summary>
        void BuildToolbar()
        {
            if (_toolbarItems != null)
                return;

            _toolbarItems = new ObservableCollection<XamMenuItem>();

            _toolbarItems.Add(BuildDesignControlsMenu());
            _toolbarItems.Add(BuildDeviceIconsMenu());
            _toolbarItems.Add(BuildDeviceImagesMenu());
            _toolbarItems.Add(BuildOtherImagesMenu());
            _toolbarItems.Add(BuildPaintMenu());
        }

        /// <summary>
        /// Builds the menu containing the design controls that the user can add to the screen
        /// </summary>
        XamMenuItem BuildDesignControlsMenu()
        {
            // Each item's CommandParameter is the type name that AddScadaControl switches on. A
            // string that matches no case there is treated as an image path and becomes an
            // ImageElement, so headers and parameters must stay identical to those case labels.
            var designControlsMenu = new XamMenuItem();
            designControlsMenu.Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/10200913251wrench_alt_x24.png", UriKind.Absolute)) };
            designControlsMenu.Header = "Design controls";
            designControlsMenu.Name = "DesignControls";

            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/handle2.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "DateTimeElement", Header = "DateTimeElement" });
            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/gauge10.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "GraphElement", Header = "GraphElement" });
            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Ledball.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "HotSpot", Header = "HotSpot" });
            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/multimedia160.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "ImageElement", Header = "ImageElement" });
            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/multimedia206_96_24x24_72.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "LevelIndicator", Header = "LevelIndicator" });
            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/number48.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "NumericDisplay", Header = "NumericDisplay" });

            // PushButton is offered only when the license type is EntryLevelLicense2 or later in
            // the enum order. Because the toolbar is built once per view model, the license is
            // read only when this menu is first built.
            if (_license.LicenseType >= LicenseType.EntryLevelLicense2)
            {
                designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/button7_green.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "PushButton", Header = "PushButton" });
            }

            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Gauge5.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "RadialGauge", Header = "RadialGauge" });
            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/LedCircleOff.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "StateLed", Header = "StateLed" });
            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/switch32.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "SwitchElectrical", Header = "SwitchElectrical" });
            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/user149.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "TextElement", Header = "TextElement" });

            // ToggleSwitch uses the same license threshold as PushButton, so both appear or are
            // both left out of the menu.
            if (_license.LicenseType >= LicenseType.EntryLevelLicense2)
            {
                designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/switch.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "ToggleSwitch", Header = "ToggleSwitch" });
            }

            designControlsMenu.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/user154.png", UriKind.Absolute)) }, Command = AddScadaControlCommand, CommandParameter = "ValueDisplay", Header = "ValueDisplay" });

            return designControlsMenu;
        }

        /// <summary>
        /// Builds the menu containing all available device icons that the user can add to the screen
        /// </summary>
        XamMenuItem BuildDeviceIconsMenu()
        {
            // Fills the menu with one item per image file found in the icons directory. Picking an
            // item sends that file's path to AddScadaControlCommand, which creates an ImageElement
            // whose IconName is the path.
            XamMenuItem menuDeviceIcons, menu;

            menuDeviceIcons = new XamMenuItem();
            menuDeviceIcons.Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/10200913251wrench_alt_x24.png", UriKind.Absolute)) };
            menuDeviceIcons.Header = "Device icons";
            menuDeviceIcons.Name = "DeviceIcons";

            menu = menuDeviceIcons;

            // The search string lists six wildcard patterns that AddImagesToMenuItem splits on the
            // pipe character; the same string is used for every image menu.
            AddImagesToMenuItem(menu, DraraLixDirectories.GetIconsDir(), "*.png|*.jpg|*.gif|*.bmp|*.ico|*.jpeg");

            return menu;
        }

        /// <summary>
        /// Builds the menu containing all available device images that the user can add to the screen
        /// </summary>
        XamMenuItem BuildDeviceImagesMenu()
        {
            // Built the same way as the device icons menu, but it reads the images directory
            // instead of the icons directory.
            XamMenuItem menuDeviceBackgrounds, menu;

            menuDeviceBackgrounds = new XamMenuItem();
            menuDeviceBackgrounds.Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/10200913251wrench_alt_x24.png", UriKind.Absolute)) };
            menuDeviceBackgrounds.Header = "Device images";
            menuDeviceBackgrounds.Name = "DeviceImages";

            menu = menuDeviceBackgrounds;

            AddImagesToMenuItem(menu, DraraLixDirectories.GetImagesDir(), "*.png|*.jpg|*.gif|*.bmp|*.ico|*.jpeg");

            return menu;
        }

        /// <summary>
        /// Builds the menu containing all other available images that the user can add to the screen
        /// </summary>
        XamMenuItem BuildOtherImagesMenu()
        {
            // Unlike the other image menus, this one has no fixed folder: the folder comes from
            // the Parameters row named SCADADesigner_Images, so the menu may legitimately have no
            // entries.
            XamMenuItem menu;

            menu = new XamMenuItem();
            menu.Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/10200913251wrench_alt_x24.png", UriKind.Absolute)) };
            menu.Header = "Other images";
            menu.Name = "OtherImages";
            // Clicking the top item runs RefreshOtherImages, which rescans the configured folder,
            // so files added after the toolbar was built appear without restarting the designer.
            menu.Command = RefreshOtherImagesCommand;

            var folder = String.Empty;

            // A short-lived context is used just for this lookup and disposed at once. A missing
            // row or an empty Value leaves folder as the empty string.
            using (DraraLixDbContext dbContext = new DraraLixDbContext())
            {
                Parameter param = dbContext.Parameters.FirstOrDefault(e => e.Name == "SCADADesigner_Images");
                if (param != null)
                    if (!String.IsNullOrEmpty(param.Value))
                        folder = param.Value;
            }

            // An empty, whitespace-only or nonexistent folder yields an item with no sub-entries,
            // and Directory.GetFiles is never called with it.
            if (!String.IsNullOrWhiteSpace(folder) && Directory.Exists(folder))
                AddImagesToMenuItem(menu, folder, "*.png|*.jpg|*.gif|*.bmp|*.ico|*.jpeg");

            return menu;
        }

        /// <summary>
        /// Finds the Other images menu by its Name, replaces its entries with a fresh scan of the
        /// configured folder, and then publishes the whole toolbar. It publishes even when no menu
        /// with that Name is found.
        /// </summary>
        void RefreshOtherImages()
        {
            var menu = _toolbarItems.FirstOrDefault(t => t.Name == "OtherImages");

            if (menu != null)
            {
                // Entries are cleared before the folder is checked, so if the parameter has been
                // emptied or the folder removed, the menu ends up empty rather than keeping stale
                // files.
                menu.Items.Clear();

                var folder = String.Empty;

                using (DraraLixDbContext dbContext = new DraraLixDbContext())
                {
                    Parameter param = dbContext.Parameters.FirstOrDefault(e => e.Name == "SCADADesigner_Images");
                    if (param != null)
                        if (!String.IsNullOrEmpty(param.Value))
                            folder = param.Value;
                }

                if (!String.IsNullOrWhiteSpace(folder) && Directory.Exists(folder))
                    AddImagesToMenuItem(menu, folder, "*.png|*.jpg|*.gif|*.bmp|*.ico|*.jpeg");
            }

            //raise an event to update the screens designer toolbar
            this._ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_toolbarItems);
        }

        /// <summary>
        /// searchString holds wildcard patterns separated by the pipe character. Directory.GetFiles
        /// runs once per pattern in the given order and the results are appended, so entries are
        /// grouped by extension, with all .png files first when the default string is used.
        /// </summary>
        void AddImagesToMenuItem(XamMenuItem menuItem, string imagesDirectory, string searchString)
        {
            List<string> imageFiles = new List<string>();
            string[] extensions = searchString.Split('|');
            foreach (string extension in extensions)
                imageFiles.AddRange(Directory.GetFiles(imagesDirectory, extension));

            foreach (var fileName in imageFiles)
            {
                string header = Path.GetFileNameWithoutExtension(fileName) ?? Resources.noname;
                string toolTip = Path.GetFileName(fileName) ?? Resources.no_file_name;

                // Headers are capped at 30 characters: a 42-character file name shows only its
                // first 30 characters. The full file name still goes into the command parameter,
                // so the created control uses the real file.
                if (header.Count() > 30)
                    header = header.Substring(0, 30);

                // The icon loads directly from the absolute file path. The command parameter
                // rebuilds the same path from the directory and file name, and AddScadaControl's
                // default branch stores it as the new ImageElement's IconName.
                menuItem.Items.Add(new XamMenuItem() { Icon = new Image() { Source = new BitmapImage(new Uri(fileName, UriKind.Absolute)) }, Header = header, Command = AddScadaControlCommand, CommandParameter = Path.Combine(imagesDirectory, toolTip) });
            }
        }

        /// <summary>
        /// Builds the menu that opens the screen background in the paint tools
        /// </summary>
        XamMenuItem BuildPaintMenu()
        {
            // The menu has no sub-items; the top item itself runs EditBackgroundCommand, which
            // stays disabled until a screen is assigned.
            XamMenuItem paintMenu;

            paintMenu = new XamMenuItem();
            paintMenu.Icon = new Image() { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/10200913251wrench_alt_x24.png", UriKind.Absolute)) };
            paintMenu.Header = "Paint Tools";
            paintMenu.Name = "PaintTools";
            paintMenu.Command = EditBackgroundCommand;

            return paintMenu;

        }

        /// <summary>
        /// Clears the canvas and creates one control per element of DesignScreen.Controls. Each
        /// control gets Name and Tag set to Element_ followed by the element Id in
        /// invariant-culture digits. Any exception is shown through the aggregator, and the
        /// controls added before it stay on the canvas.
        /// </summary>
        void BuildScreen()
        {
            var counter = 0;

            ScreenElement element;

            ScreenDateTimeElement dtElement;
            DateTimeElement controlDtElement;

            ScreenNumericDisplay ndElement;
            NumericDisplay controlNdElement;

            ScreenRadialGauge rdElement;
            RadialGauge controlRdElement;

            ScreenStateLed sdElement;
            StateLed controlSdElement;

            ScreenSwitch swElement;
            SwitchElectrical controlSwElement;

            ScreenValueDisplay vdElement;
            ValueDisplay controlVdElement;

            ScreenLevelIndicator liElement;
            LevelIndicator controlLiElement;

            ScreenTextElement textElement;
            TextElement controlTextElement;

            ScreenToggleSwitch toggleElement;
            ToggleSwitch controlToggleElement;

            ScreenPushButton pushButtonElement;
            PushButton controlPushButtonElement;

            ScreenHotSpot hotspotElement;
            HotSpot controlHotspotElement;

            ScreenImage screenImageElement;
            ImageElement controlImageElement;

            ScreenDeviceElement screenDeviceElement;
            DeviceElement controlDeviceElement;

            ScreenGraphElement screenGraphElement;
            GraphElement controlGraphElement;


            try
            {
                // counter is the number of image and device controls placed so far. Hotspots are
                // inserted at that index, so they land just above every image and device control
                // and below everything appended with Add.
                counter = 0;

                // Clearing first means a repeated assignment of DesignScreen rebuilds the canvas
                // instead of duplicating its controls.
                DesignerCanvas.Children.Clear();

                // The background is refreshed from the same screen, so DesignBackground and the
                // controls always come from one entity.
                this.DesignBackground = this.DesignScreen.BackgroundImage;


                foreach (var elem in this.DesignScreen.Controls)
                {
                    element = elem;

                    if (element is ScreenDateTimeElement)
                    {
                        dtElement = element as ScreenDateTimeElement;

                        controlDtElement = new DateTimeElement(dtElement);
                        controlDtElement.Name = String.Format("Element_{0}", dtElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlDtElement.Tag = String.Format("Element_{0}", dtElement.Id.ToString(CultureInfo.InvariantCulture));
                        // Only date-time and text controls get a transparent background here;
                        // other types keep whatever their constructor sets.
                        controlDtElement.Background = Brushes.Transparent;
                        DesignerCanvas.Children.Add(controlDtElement);
                    }

                    if (element is ScreenNumericDisplay)
                    {
                        ndElement = element as ScreenNumericDisplay;

                        controlNdElement = new NumericDisplay(ndElement);
                        controlNdElement.Name = String.Format("Element_{0}", ndElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlNdElement.Tag = String.Format("Element_{0}", ndElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlNdElement);
                    }

                    if (element is ScreenRadialGauge)
                    {
                        rdElement = element as ScreenRadialGauge;

                        controlRdElement = new RadialGauge(rdElement);
                        controlRdElement.Name = String.Format("Element_{0}", rdElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlRdElement.Tag = String.Format("Element_{0}", rdElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlRdElement);
                    }

                    if (element is ScreenStateLed)
                    {
                        sdElement = element as ScreenStateLed;

                        controlSdElement = new StateLed(sdElement);
                        controlSdElement.Name = String.Format("Element_{0}", sdElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlSdElement.Tag = String.Format("Element_{0}", sdElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlSdElement);
                    }

                    if (element is ScreenSwitch)
                    {
                        swElement = element as ScreenSwitch;

                        controlSwElement = new SwitchElectrical(swElement);
                        controlSwElement.Name = String.Format("Element_{0}", swElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlSwElement.Tag = String.Format("Element_{0}", swElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlSwElement);
                    }

                    if (element is ScreenValueDisplay)
                    {
                        vdElement = element as ScreenValueDisplay;

                        controlVdElement = new ValueDisplay(vdElement);
                        controlVdElement.Name = String.Format("Element_{0}", vdElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlVdElement.Tag = String.Format("Element_{0}", vdElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlVdElement);
                    }

                    if (element is ScreenLevelIndicator)
                    {
                        liElement = element as ScreenLevelIndicator;

                        controlLiElement = new LevelIndicator(liElement);
                        controlLiElement.Name = String.Format("Element_{0}", liElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlLiElement.Tag = String.Format("Element_{0}", liElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlLiElement);
                    }

                    if (element is ScreenTextElement)
                    {
                        textElement = element as ScreenTextElement;

                        controlTextElement = new TextElement(textElement);
                        controlTextElement.Name = String.Format("Element_{0}", textElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlTextElement.Tag = String.Format("Element_{0}", textElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlTextElement.Background = Brushes.Transparent;
                        DesignerCanvas.Children.Add(controlTextElement);
                    }

                    if (element is ScreenToggleSwitch)
                    {
                        toggleElement = element as ScreenToggleSwitch;

                        controlToggleElement = new ToggleSwitch(toggleElement);
                        controlToggleElement.Name = String.Format("Element_{0}", toggleElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlToggleElement.Tag = String.Format("Element_{0}", toggleElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlToggleElement);
                    }

                    if (element is ScreenPushButton)
                    {
                        pushButtonElement = element as ScreenPushButton;

                        controlPushButtonElement = new PushButton(pushButtonElement);
                        controlPushButtonElement.Name = String.Format("Element_{0}", pushButtonElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlPushButtonElement.Tag = String.Format("Element_{0}", pushButtonElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlPushButtonElement);
                    }

                    if (element is ScreenHotSpot)
                    {
                        hotspotElement = element as ScreenHotSpot;

                        controlHotspotElement = new HotSpot(hotspotElement, null);
                        controlHotspotElement.Name = String.Format("Element_{0}", hotspotElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlHotspotElement.Tag = String.Format("Element_{0}", hotspotElement.Id.ToString(CultureInfo.InvariantCulture));
                        // Worked example with Controls [image A, hotspot H, image B, text T]. A
                        // gives [A]; H is inserted at index 1, giving [A, H]; B is inserted at 0,
                        // giving [B, A, H]; T is appended, giving [B, A, H, T]. Both images end up
                        // below the hotspot.
                        DesignerCanvas.Children.Insert(counter, controlHotspotElement);
                    }

                    if (element is ScreenImage)
                    {
                        // counter rises before the insert. Because images go to index 0, earlier
                        // children shift up by one and the boundary for hotspots moves with them.
                        counter++;

                        screenImageElement = element as ScreenImage;

                        controlImageElement = new ImageElement(screenImageElement, null);
                        controlImageElement.Name = String.Format("Element_{0}", screenImageElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlImageElement.Tag = String.Format("Element_{0}", screenImageElement.Id.ToString(CultureInfo.InvariantCulture));
                        // Inserting at 0 puts each later image below the earlier ones, so images
                        // and devices stack in reverse order of the Controls collection.
                        DesignerCanvas.Children.Insert(0, controlImageElement);
                    }

                    if (element is ScreenDeviceElement)
                    {
                        counter++;

                        screenDeviceElement = element as ScreenDeviceElement;

                        controlDeviceElement = new DeviceElement(screenDeviceElement, null);
                        controlDeviceElement.Name = String.Format("Element_{0}", screenDeviceElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlDeviceElement.Tag = String.Format("Element_{0}", screenDeviceElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Insert(0, controlDeviceElement);
                    }

                    if (element is ScreenGraphElement)
                    {
                        screenGraphElement = element as ScreenGraphElement;

                        controlGraphElement = new GraphElement(screenGraphElement);
                        controlGraphElement.Name = String.Format("Element_{0}", screenGraphElement.Id.ToString(CultureInfo.InvariantCulture));
                        controlGraphElement.Tag = String.Format("Element_{0}", screenGraphElement.Id.ToString(CultureInfo.InvariantCulture));
                        DesignerCanvas.Children.Add(controlGraphElement);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any element ends the loop here instead of propagating to the
                // DesignScreen setter, which then still raises its notifications and refreshes its
                // commands.
                _ag.ShowException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Adds a new control to the design surface
        /// </summary>
        private void AddScadaControl(string name)
        {
            // Toolbar commands pass 10 for both left and top; the create methods also place every
            // new entity at Left 10 and Top 10.
            AddScadaControl(name, 10d, 10d);
        }

        /// <summary>
        /// Copies a control in a target at a given position
        /// </summary>
        /// <param name="source">Source control</param>
        /// <param name="name">The final control type name</param>
        /// <param name="left">Left position</param>
        /// <param name="top">Top position</param>
        /// <returns>The new control</returns>
        public ScadaControl CopyScadaControl(ScadaControl source, string name, double left, double top)
        {
            // Creation goes through AddScadaControl, so the copy is already on the canvas, added
            // to DesignScreen.Controls and selected before its type-specific settings are copied.
            // Width and Height are not among the copied members, so the copy keeps its create-time
            // size.
            var target = AddScadaControl(name, left, top);

            // Each case casts both source and target to the named type. The copy helpers return at
            // once when either cast gives null, which also covers a null target when there is no
            // canvas.
            switch (name)
            {
                case "DateTimeElement":
                    CopyDateTimeElement(source as DateTimeElement, target as DateTimeElement);
                    break;
                case "GraphElement":
                    CopyGraphElement(source as GraphElement, target as GraphElement);
                    break;
                case "HotSpot":
                    CopyHotSpot(source as HotSpot, target as HotSpot);
                    break;
                case "ImageElement":
                    CopyImageElement(source as ImageElement, target as ImageElement);
                    break;
                case "LevelIndicator":
                    CopyLevelIndicator(source as LevelIndicator, target as LevelIndicator);
                    break;
                case "NumericDisplay":
                    CopyNumericDisplay(source as NumericDisplay, target as NumericDisplay);
                    break;
                case "PushButton":
                    CopyPushButton(source as PushButton, target as PushButton);
                    break;
                case "RadialGauge":
                    CopyRadialGauge(source as RadialGauge, target as RadialGauge);
                    break;
                case "StateLed":
                    CopyStateLed(source as StateLed, target as StateLed);
                    break;
                case "SwitchElectrical":
                    CopySwitchElectrical(source as SwitchElectrical, target as SwitchElectrical);
                    break;
                case "TextElement":
                    CopyTextElement(source as TextElement, target as TextElement);
                    break;
                case "ToggleSwitch":
                    CopyToggleSwitch(source as ToggleSwitch, target as ToggleSwitch);
                    break;
                case "ValueDisplay":
                    CopyValueDisplay(source as ValueDisplay, target as ValueDisplay);
                    break;
                default:
                    CopyDeviceElement(source as DeviceElement, target as DeviceElement);
                    break;
            }

            return target;
        }

        /// <summary>
        /// Adds a new control of a given name to the design surface, configured at a given position.
        /// </summary>
        /// <param name="name">Name of the new control</param>
        /// <param name="left">Left position</param>
        /// <param name="top">Top position</param>
        /// <returns>Control added</returns>
        ScadaControl AddScadaControl(string name, double left, double top)
        {
            // Dispatches on name to a Create method, which also adds the matching entity to
            // DesignScreen.Controls. It then places the control on the canvas according to its
            // kind and makes it the selected control.
            ScadaControl control;

            // do not create
            if (DesignerCanvas == null)
                return null;

            control = null;

            switch (name)
            {
                case "DateTimeElement":
                    control = CreateDateTimeElement();
                    break;
                case "GraphElement":
                    control = CreateGraphElement();
                    break;
                case "HotSpot":
                    control = CreateHotSpot();
                    break;
                case "ImageElement":
                    control = CreateImageElement();
                    break;
                case "LevelIndicator":
                    control = CreateLevelIndicator();
                    break;
                case "NumericDisplay":
                    control = CreateNumericDisplay();
                    break;
                case "PushButton":
                    control = CreatePushButton();
                    break;
                case "RadialGauge":
                    control = CreateRadialGauge();
                    break;
                case "StateLed":
                    control = CreateStateLed();
                    break;
                case "SwitchElectrical":
                    control = CreateSwitchElectrical();
                    break;
                case "TextElement":
                    control = CreateTextElement();
                    break;
                case "ToggleSwitch":
                    control = CreateToggleSwitch();
                    break;
                case "ValueDisplay":
                    control = CreateValueDisplay();
                    break;
                default:
                    // Any other string, such as a file path sent by the image menus, becomes an
                    // ImageElement whose IconName is that string.
                    control = CreateImageElement(name);
                    break;
            }

            if (control != null)
            {
                // IsSelected is set here and again by the SelectedDesignControl setter below; the
                // setter also deselects the previous control and subscribes to the new one.
                control.IsSelected = true;

                if (control is ImageElement || control is DeviceElement)
                {
                    // Image and device controls go to the bottom of the stacking order, which
                    // matches where BuildScreen puts them when a screen is loaded.
                    DesignerCanvas.Children.Insert(0, control);
                }
                else if (control is HotSpot)
                {
                    // The new hotspot's entity is already in Controls but is not counted, since
                    // only images and devices are. With two images and one device on the screen,
                    // count is 3, so the hotspot is inserted right after those three controls and
                    // above them.
                    var count = DesignScreen.Controls.Where(s => s is ScreenImage || s is ScreenDeviceElement).Count();
                    DesignerCanvas.Children.Insert(count, control);
                }
                else
                {
                    DesignerCanvas.Children.Add(control);
                }

                // Selecting the new control rebuilds the property grid for its type and enables
                // the delete command.
                SelectedDesignControl = control;
            }

            return control;
        }

        #region Copy element methods
        /// <summary>
        /// Copy the non-shared members of a DateTimeElement in a new target DateTimeElement.
        /// </summary>
        /// <param name="source">The source DateTimeElement from which to copy.</param>
        /// <param name="target">The target DateTimeElement where to copy.</param>
        private void CopyDateTimeElement(DateTimeElement source, DateTimeElement target)
        {
            if (source == null || target == null)
                return;

            // The target is already the selected control here, so if these setters raise
            // PropertyChanged, SelectedDesignControl_PropertyChanged marks the screen dirty. Name
            // is not copied, so the target keeps its Control_ name, which DeleteScadaControl
            // relies on to find its entity.
            target.DateTimeFormat = source.DateTimeFormat;
            target.BindingPath = source.BindingPath;
            target.DriverInterface = source.DriverInterface;
            target.TimeDiffrenceHide = source.TimeDiffrenceHide;
            target.FontFamily = source.FontFamily;
            target.FontSize = source.FontSize;
            target.FontStyle = source.FontStyle;
            target.Foreground = source.Foreground;
            target.Opacity = source.Opacity;
        }
        /// <summary>
        /// Copy the non-shared members of a GraphElement in a new target GraphElement.
        /// </summary>
        /// <param name="source">The source GraphElement from which to copy.</param>
        /// <param name="target">The target GraphElement where to copy.</param>
        private void CopyGraphElement(GraphElement source, GraphElement target)
        {
            if (source == null || target == null)
                return;

            // Copies display, scaling, simulation and refresh settings; the entity's MinValue,
            // MaxValue, FontFamily and FontSize are not touched here and keep the
            // CreateGraphElement defaults.
            target.CursorPosition = source.CursorPosition;
            target.DataVisibility = source.DataVisibility;
            target.Description = source.Description;
            target.Divisions = source.Divisions;
            target.DriverInterface = source.DriverInterface;
            target.Execution = source.Execution;
            target.LineColor = source.LineColor;
            target.MouseCoordinatesVisible = source.MouseCoordinatesVisible;
            target.NumberOfDigits = source.NumberOfDigits;
            target.PointSize = source.PointSize;
            target.Precision = source.Precision;
            target.RefreshRate = source.RefreshRate;
            target.RelatedObjected = source.RelatedObjected;
            target.Scale = source.Scale;
            target.SelectionPeriod = source.SelectionPeriod;
            target.ShowGridLines = source.ShowGridLines;
            target.SimulationMaximum = source.SimulationMaximum;
            target.SimulationMinimum = source.SimulationMinimum;
            target.UnitX = source.UnitX;
            target.UnitY = source.UnitY;
        }
        /// <summary>
        /// Copy the non-shared members of a HotSpot in a new target HotSpot.
        /// </summary>
        /// <param name="source">The source HotSpot from which to copy.</param>
        /// <param name="target">The target HotSpot where to copy.</param>
        private void CopyHotSpot(HotSpot source, HotSpot target)
        {
            if (source == null || target == null)
                return;

            // Copies the key command binding, the appearance, opacity and transparency; the
            // hotspot's size stays at the 70 by 70 default from CreateHotSpot.
            target.ButtonKeyCommandBind = source.ButtonKeyCommandBind;
            target.HotSpotAppearance = source.HotSpotAppearance;
            target.Opacity = source.Opacity;
            target.Transparency = source.Transparency;
        }
        /// <summary>
        /// Copy the non-shared members of an ImageElement in a new target ImageElement.
        /// </summary>
        /// <param name="source">The source ImageElement from which to copy.</param>
        /// <param name="target">The target ImageElement where to copy.</param>
        private void CopyImageElement(ImageElement source, ImageElement target)
        {
            if (source == null || target == null)
                return;

            // For images created from the menus, IconName holds the file path, so copying it makes
            // the target show the same picture as the source.
            target.IconName = source.IconName;
            target.Opacity = source.Opacity;
            target.ImageAlign = source.ImageAlign;
        }
        /// <summary>
        /// Copy the non-shared members of a LevelIndicator in a new target LevelIndicator.
        /// </summary>
        /// <param name="source">The source LevelIndicator from which to copy.</param>
        /// <param name="target">The target LevelIndicator where to copy.</param>
        private void CopyLevelIndicator(LevelIndicator source, LevelIndicator target)
        {
            if (source == null || target == null)
                return;

            // Copies orientation, rotation, the change threshold and every LED colour setting from
            // LedColor through LedSpecificColor5; MinValue and MaxValue keep the create defaults
            // of 0 and 80.
            target.LedChangeTreshold = source.LedChangeTreshold;
            target.OrientationX = source.OrientationX;
            target.OrientationY = source.OrientationY;
            target.RotationAngle = source.RotationAngle;
            target.Opacity = source.Opacity;
            target.LedColor = source.LedColor;
            target.LedColorOff = source.LedColorOff;
            target.LedColorOn = source.LedColorOn;
            target.LedSpecificColors = source.LedSpecificColors;
            target.LedSpecificColor0 = source.LedSpecificColor0;
            target.LedSpecificColor1 = source.LedSpecificColor1;
            target.LedSpecificColor2 = source.LedSpecificColor2;
            target.LedSpecificColor3 = source.LedSpecificColor3;
            target.LedSpecificColor4 = source.LedSpecificColor4;
            target.LedSpecificColor5 = source.LedSpecificColor5;
        }
        /// <summary>
        /// Copy the non-shared members of a NumericDisplay in a new target NumericDisplay.
        /// </summary>
        /// <param name="source">The source NumericDisplay from which to copy.</param>
        /// <param name="target">The target NumericDisplay where to copy.</param>
        private void CopyNumericDisplay(NumericDisplay source, NumericDisplay target)
        {
            if (source == null || target == null)
                return;

            // Display, colour, state and binding settings are copied; MinValue, MaxValue and
            // DigitsDesign keep the create defaults of 0, 999999 and 4.
            target.DisplayFormat = source.DisplayFormat;
            target.DisplayStyle = source.DisplayStyle;
            target.NegativeUpColor = source.NegativeUpColor;
            target.Opacity = source.Opacity;
            target.ValueColor = source.ValueColor;
            target.ValueLowState = source.ValueLowState;
            target.BackgroundColor = source.BackgroundColor;
            target.BindingPath = source.BindingPath;
            target.ValueHiState = source.ValueHiState;
            target.VisibilityControl = source.VisibilityControl;
        }
        /// <summary>
        /// Copy the non-shared members of a PushButton in a new target PushButton.
        /// </summary>
        /// <param name="source">The source PushButton from which to copy.</param>
        /// <param name="target">The target PushButton where to copy.</param>
        private void CopyPushButton(PushButton source, PushButton target)
        {
            if (source == null || target == null)
                return;

            // The label, both XAML styles, keyboard binding and command configuration are copied;
            // the entity Text and FontSize keep the create defaults of "A Button" and 10.
            target.BindingPath = source.BindingPath;
            target.BindKeyboard = source.BindKeyboard;
            target.CommandConfigData = source.CommandConfigData;
            target.DriverInterface = source.DriverInterface;
            target.Opacity = source.Opacity;
            target.LabelVisible = source.LabelVisible;
            target.OffXamlStyle = source.OffXamlStyle;
            target.OnXamlStyle = source.OnXamlStyle;
            target.PushButtonLabel = source.PushButtonLabel;
            target.VisibilityControl = source.VisibilityControl;
        }
        /// <summary>
        /// Copy the non-shared members of a RadialGauge in a new target RadialGauge.
        /// </summary>
        /// <param name="source">The source RadialGauge from which to copy.</param>
        /// <param name="target">The target RadialGauge where to copy.</param>
        private void CopyRadialGauge(RadialGauge source, RadialGauge target)
        {
            if (source == null || target == null)
                return;

            // Alarm limits, warning switches and scale brush colours are copied, but MinValue and
            // MaxValue are not, so the copy keeps the create defaults of 80 and 100.
            target.AlarmHi = source.AlarmHi;
            target.AlarmLo = source.AlarmLo;
            target.Opacity = source.Opacity;
            target.UnitLabelShow = source.UnitLabelShow;
            target.UnitLabel = source.UnitLabel;
            target.TickIntervalMinor = source.TickIntervalMinor;
            target.ValueShow = source.ValueShow;
            target.Precision = source.Precision;
            target.IsHiWarningEnabled = source.IsHiWarningEnabled;
            target.IsLoWarningEnabled = source.IsLoWarningEnabled;
            target.IsWarningEnabled = source.IsWarningEnabled;
            target.ScaleBrushMinSpecified = source.ScaleBrushMinSpecified;
            target.ScaleBrushMaxSpecified = source.ScaleBrushMaxSpecified;
            target.ScaleBrushTicksSpecified = source.ScaleBrushTicksSpecified;
            target.ScaleBrushMinColor = source.ScaleBrushMinColor;
            target.ScaleBrushMaxColor = source.ScaleBrushMaxColor;
            target.ScaleBrushTicksColor = source.ScaleBrushTicksColor;
        }
        /// <summary>
        /// Copy the non-shared members of a StateLed in a new target StateLed.
        /// </summary>
        /// <param name="source">The source StateLed from which to copy.</param>
        /// <param name="target">The target StateLed where to copy.</param>
        private void CopyStateLed(StateLed source, StateLed target)
        {
            if (source == null || target == null)
                return;

            // The threshold and both colours are copied; MinValue and MaxValue stay at the create
            // defaults of 0 and 999999.
            target.BindingPath = source.BindingPath;
            target.Opacity = source.Opacity;
            target.ValueColorOff = source.ValueColorOff;
            target.ValueColorOn = source.ValueColorOn;
            target.StateTreshold = source.StateTreshold;
        }
        /// <summary>
        /// Copy the non-shared members of a SwitchElectrical in a new target SwitchElectrical.
        /// </summary>
        /// <param name="source">The source SwitchElectrical from which to copy.</param>
        /// <param name="target">The target SwitchElectrical where to copy.</param>
        private void CopySwitchElectrical(SwitchElectrical source, SwitchElectrical target)
        {
            if (source == null || target == null)
                return;

            // SwitchAlignment and BlinkTime from the source replace the create defaults of 45 and
            // 0; the entity's IsClosed and IsOpen flags are not copied.
            target.BindingPath = source.BindingPath;
            target.Opacity = source.Opacity;
            target.StateMonitoringClosedSwitch = source.StateMonitoringClosedSwitch;
            target.StateMonitoringOpenSwitch = source.StateMonitoringOpenSwitch;
            target.SwitchElectricalType = source.SwitchElectricalType;
            target.SwitchAlignment = source.SwitchAlignment;
            target.SwitchDimensions = source.SwitchDimensions;
            target.BlinkTime = source.BlinkTime;
        }
        /// <summary>
        /// Copy the non-shared members of a TextElement in a new target TextElement.
        /// </summary>
        /// <param name="source">The source TextElement from which to copy.</param>
        /// <param name="target">The target TextElement where to copy.</param>
        private void CopyTextElement(TextElement source, TextElement target)
        {
            if (source == null || target == null)
                return;

            // The text, alignment, wrapping and font settings come from the source; everything
            // else keeps the values CreateTextElement assigned.
            target.Text = source.Text;
            target.TextAlignment = source.TextAlignment;
            target.TextWrapping = source.TextWrapping;
            target.FontFamily = source.FontFamily;
            target.FontSize = source.FontSize;
            target.FontStyle = source.FontStyle;
            target.Foreground = source.Foreground;
            target.Opacity = source.Opacity;
        }
        /// <summary>
        /// Copy the non-shared members of a ToggleSwitch in a new target ToggleSwitch.
        /// </summary>
        /// <param name="source">The source ToggleSwitch from which to copy.</param>
        /// <param name="target">The target ToggleSwitch where to copy.</param>
        private void CopyToggleSwitch(ToggleSwitch source, ToggleSwitch target)
        {
            if (source == null || target == null)
                return;

            // ReturnToOff, EnableConfirmation and ConfirmationMessage from the source override the
            // create defaults, which turn both flags on and use the resource confirmation text.
            target.Opacity = source.Opacity;
            target.ReturnToOff = source.ReturnToOff;
            target.ValueHiState = source.ValueHiState;
            target.ValueLowState = source.ValueLowState;
            target.BindingPath = source.BindingPath;
            target.BindKeyboard = source.BindKeyboard;
            target.EnableConfirmation = source.EnableConfirmation;
            target.CommandConfigData = source.CommandConfigData;
            target.ConfirmationMessage = source.ConfirmationMessage;
            target.DriverInterface = source.DriverInterface;
        }
        /// <summary>
        /// Copy the non-shared members of a ValueDisplay in a new target ValueDisplay.
        /// </summary>
        /// <param name="source">The source ValueDisplay from which to copy.</param>
        /// <param name="target">The target ValueDisplay where to copy.</param>
        private void CopyValueDisplay(ValueDisplay source, ValueDisplay target)
        {
            if (source == null || target == null)
                return;

            // Format, state, colour and font settings are copied; MinValue and MaxValue keep the
            // create defaults of 0 and 999999.
            target.DisplayFormat = source.DisplayFormat;
            target.DisplayStyle = source.DisplayStyle;
            target.ValueHiState = source.ValueHiState;
            target.NegativeUpColor = source.NegativeUpColor;
            target.ValueColor = source.ValueColor;
            target.ValueLowState = source.ValueLowState;
            target.Opacity = source.Opacity;
            target.FontFamily = source.FontFamily;
            target.FontSize = source.FontSize;
            target.FontStyle = source.FontStyle;
            target.Foreground = source.Foreground;
            target.BackgroundColor = source.BackgroundColor;
        }
        /// <summary>
        /// Copy the non-shared members of a DeviceElement in a new target DeviceElement.
        /// </summary>
        /// <param name="source">The source DeviceElement from which to copy.</param>
        /// <param name="target">The target DeviceElement where to copy.</param>
        private void CopyDeviceElement(DeviceElement source, DeviceElement target)
        {
            if (source == null || target == null)
                return;

            // Orientation on both axes, rotation and opacity are the only settings carried over to
            // the target device.
            target.OrientationX = source.OrientationX;
            target.OrientationY = source.OrientationY;
            target.RotationAngle = source.RotationAngle;
            target.Opacity = source.Opacity;
        }
        #endregion

        #region Create element methods
        /// <summary>
        /// Create a new DateTimeElement for design returning the DataLayer corresponding ScreenDateTimeElement.
        /// </summary>
        /// <returns>The DateTimeElement</returns>
        ScadaControl CreateDateTimeElement()
        {
            ScreenDateTimeElement entityDtElement;
            DateTimeElement dtElement;

            // The counter is incremented before naming, so the first control created after a
            // navigation is Control_1 and the third is Control_3. Entity and control get the same
            // name, which is how DeleteScadaControl later finds the entity to remove.
            _newControlsCounter++;

            entityDtElement = new ScreenDateTimeElement();
            entityDtElement.Margin = "10,10,10,10";
            entityDtElement.DriverInterface = "Generic";
            entityDtElement.Width = 125;
            entityDtElement.Height = 25;
            entityDtElement.RotationAngle = 0;
            entityDtElement.FontFamily = "Tahoma";
            entityDtElement.FontSize = 10;
            // The initial text is the current date and time in the current culture's short
            // formats, joined by one space.
            entityDtElement.Text = String.Concat(DateTime.Now.ToShortDateString(), " ", DateTime.Now.ToShortTimeString());
            entityDtElement.Left = 10;
            entityDtElement.Top = 10;
            entityDtElement.Name = String.Format("Control_{0}", _newControlsCounter);
            // The entity joins the screen before the control exists, so it is already part of the
            // saved model; AddScadaControl places the control on the canvas next. Every Create
            // method below follows this same order.
            DesignScreen.Controls.Add(entityDtElement);

            dtElement = new DateTimeElement(entityDtElement);
            dtElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return dtElement;
        }
        /// <summary>
        /// Create a new GraphElement for design returning the DataLayer corresponding ScreenGraphElement.
        /// </summary>
        /// <returns>The GraphElement</returns>
        ScadaControl CreateGraphElement()
        {
            ScreenGraphElement entityGrElement;
            GraphElement grElement;

            _newControlsCounter++;

            entityGrElement = new ScreenGraphElement();
            entityGrElement.RotationAngle = 0;
            entityGrElement.DriverInterface = "Generic";
            // {Screens_In_Cache} is the same placeholder used as BindingPath by the other
            // data-bound create methods and as DataInterface by CreateLevelIndicator.
            entityGrElement.BindingPath = "{Screens_In_Cache}";
            entityGrElement.Margin = "10,10,10,10";
            entityGrElement.Width = 300;
            entityGrElement.Height = 250;
            entityGrElement.MinValue = 10;
            entityGrElement.MaxValue = 80;
            entityGrElement.NumberOfDigits = 0;
            entityGrElement.Precision = 100;
            entityGrElement.FontFamily = "Tahoma";
            entityGrElement.FontSize = 14;
            entityGrElement.SelectionPeriod = SelectionPeriod.OneHour;
            entityGrElement.UnitX = "X";
            entityGrElement.UnitY = "Y";
            entityGrElement.Description = "Value12";
            entityGrElement.RefreshRate = 5000;
            entityGrElement.Left = 10;
            entityGrElement.Top = 10;
            entityGrElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityGrElement);

            grElement = new GraphElement(entityGrElement);
            grElement.Name = String.Format("Control_{0}", _newControlsCounter);
            // Only the graph control gets a margin on the control itself, 5 left and right and 10
            // top and bottom, in addition to the entity's Margin string.
            grElement.Margin = new Thickness(5, 10, 5, 10);

            return grElement;
        }
        /// <summary>
        /// Create a new HotSpot for design returning the DataLayer corresponding ScreenHotSpot.
        /// </summary>
        /// <returns>The HotSpot</returns>
        ScadaControl CreateHotSpot()
        {
            ScreenHotSpot entityHsElement;
            HotSpot hsElement;

            _newControlsCounter++;

            entityHsElement = new ScreenHotSpot();
            entityHsElement.DriverInterface = "Generic";
            entityHsElement.Margin = "10,10,10,10";
            entityHsElement.Width = 70;
            entityHsElement.Height = 70;
            entityHsElement.RotationAngle = 0;
            entityHsElement.Left = 10;
            entityHsElement.Top = 10;
            entityHsElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityHsElement);

            // The second constructor argument is null for hotspots, images and devices created
            // here, just as it is in BuildScreen.
            hsElement = new HotSpot(entityHsElement, null);
            hsElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return hsElement;
        }
        /// <summary>
        /// Create a new ImageElement for design returning the DataLayer corresponding ScreenImage.
        /// </summary>
        /// <returns>The ImageElement</returns>
        ScadaControl CreateImageElement()
        {
            ScreenImage entityImgElement;
            ImageElement imgElement;

            _newControlsCounter++;

            entityImgElement = new ScreenImage();
            entityImgElement.Width = 150;
            entityImgElement.Height = 150;
            entityImgElement.RotationAngle = 0;
            entityImgElement.Left = 10;
            entityImgElement.Top = 10;
            entityImgElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityImgElement);

            imgElement = new ImageElement(entityImgElement, null);
            imgElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return imgElement;
        }
        /// <summary>
        /// Create a new ImageElement for design returning with IconName property set with the image Name.
        /// </summary>
        /// <returns>The ImageElement</returns>
        ScadaControl CreateImageElement(string image)
        {
            ImageElement control;

            // Reuses the parameterless overload, so one counter step and one entity are used per
            // call. The as cast gives null only if that overload returns something other than an
            // ImageElement.
            control = CreateImageElement() as ImageElement;

            if (control == null)
                return null;

            // For toolbar image items this is the full file path built by AddImagesToMenuItem.
            control.IconName = image;

            return control;
        }
        /// <summary>
        /// Create a new DeviceElement for design with the given device image.
        /// Retuns the DataLayer corresponding ScreenDeviceElement.
        /// </summary>
        /// <param name="deviceImage">The disc path to the deviec image file</param>
        /// <returns>The DeviceElement</returns>
        ScadaControl CreateDeviceElement(string deviceImage)
        {
            // Stores the image path in the entity's Text and sizes the entity from the path. This
            // method is separate from the dispatch in AddScadaControl, whose default branch
            // creates ImageElements.
            ScreenDeviceElement entityDevElement;
            DeviceElement devElement;

            _newControlsCounter++;

            entityDevElement = new ScreenDeviceElement();
            entityDevElement.RotationAngle = 0;
            entityDevElement.Left = 10;
            entityDevElement.Top = 10;
            entityDevElement.Text = deviceImage;
            entityDevElement.Name = String.Format("Control_{0}", _newControlsCounter);

            // The match is ordinal and case-sensitive: a file named PumpDeviceIcon.png contains
            // the marker and gets 64 by 64, while any other path gets 250 by 250.
            if (deviceImage.Contains("DeviceIcon.png"))
            {
                entityDevElement.Height = 64;
                entityDevElement.Width = 64;
            }
            else
            {
                entityDevElement.Height = 250;
                entityDevElement.Width = 250;
            }

            DesignScreen.Controls.Add(entityDevElement);

            devElement = new DeviceElement(entityDevElement, null);
            devElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return devElement;
        }
        /// <summary>
        /// Create a new LevelIndicator for design returning the DataLayer corresponding ScreenLevelIndicator.
        /// </summary>
        /// <returns>The LevelIndicator</returns>
        ScadaControl CreateLevelIndicator()
        {
            ScreenLevelIndicator entityLiElement;
            LevelIndicator liElement;

            _newControlsCounter++;

            entityLiElement = new ScreenLevelIndicator();
            entityLiElement.DriverInterface = "Generic";
            // This type takes its data source through DataInterface rather than BindingPath, and
            // its property list in CreatePropertyDefinitionCollection shows DataInterface as well.
            entityLiElement.DataInterface = "{Screens_In_Cache}";
            entityLiElement.Width = 70;
            entityLiElement.Height = 25;
            entityLiElement.MinValue = 0;
            entityLiElement.MaxValue = 80;
            entityLiElement.RotationAngle = 0;
            entityLiElement.NumberOfDigits = 0;
            entityLiElement.Precision = 100;
            entityLiElement.RefreshRate = 5000;
            entityLiElement.Left = 10;
            entityLiElement.Top = 10;
            entityLiElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityLiElement);

            liElement = new LevelIndicator(entityLiElement);
            liElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return liElement;
        }
        /// <summary>
        /// Create a new NumericDisplay for design returning the DataLayer corresponding ScreenNumericDisplay.
        /// </summary>
        /// <returns>The NumericDisplay</returns>
        ScadaControl CreateNumericDisplay()
        {
            ScreenNumericDisplay entityNdElement;
            NumericDisplay ndElement;

            _newControlsCounter++;

            entityNdElement = new ScreenNumericDisplay();
            // DigitsDesign 4 and Format 1 are the starting display settings; both names appear in
            // the NumericDisplay property list, so the user can change them in the grid.
            entityNdElement.DigitsDesign = 4;
            entityNdElement.Format = 1;
            entityNdElement.DriverInterface = "Generic";
            entityNdElement.BindingPath = "{Screens_In_Cache}";
            entityNdElement.Width = 70;
            entityNdElement.Height = 30;
            entityNdElement.MinValue = 0;
            entityNdElement.MaxValue = 999999;
            entityNdElement.RefreshRate = 5000;
            entityNdElement.Left = 10;
            entityNdElement.Top = 10;
            entityNdElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityNdElement);

            ndElement = new NumericDisplay(entityNdElement);
            ndElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return ndElement;
        }
        /// <summary>
        /// Create a new PushButton for design returning the DataLayer corresponding ScreenPushButton.
        /// </summary>
        /// <returns>The PushButton</returns>
        ScadaControl CreatePushButton()
        {
            ScreenPushButton entityPbElement;
            PushButton pbElement;

            _newControlsCounter++;

            entityPbElement = new ScreenPushButton();
            entityPbElement.RotationAngle = 0;
            entityPbElement.DriverInterface = "Generic";
            entityPbElement.BindingPath = "{Screens_In_Cache}";
            entityPbElement.Width = 60;
            entityPbElement.Height = 60;
            entityPbElement.FontFamily = "Tahoma";
            entityPbElement.FontSize = 10;
            entityPbElement.Text = "A Button";
            entityPbElement.Left = 10;
            entityPbElement.Top = 10;
            entityPbElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityPbElement);

            pbElement = new PushButton(entityPbElement);
            pbElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return pbElement;
        }
        /// <summary>
        /// Create a new RadialGauge for design returning the DataLayer corresponding ScreenRadialgauge.
        /// </summary>
        /// <returns>The RadialGauge</returns>
        ScadaControl CreateRadialGauge()
        {
            ScreenRadialGauge entityRgElement;
            RadialGauge rgElement;

            _newControlsCounter++;

            entityRgElement = new ScreenRadialGauge();
            entityRgElement.DriverInterface = "Generic";
            entityRgElement.BindingPath = "{Screens_In_Cache}";
            entityRgElement.Width = 100;
            entityRgElement.Height = 100;
            entityRgElement.NumberOfDigits = 0;
            entityRgElement.Precision = 100;
            // The gauge starts with a range of 80 to 100, unlike the 0-based ranges the other
            // create methods use.
            entityRgElement.MinValue = 80;
            entityRgElement.MaxValue = 100;
            entityRgElement.RefreshRate = 5000;
            entityRgElement.Left = 10;
            entityRgElement.Top = 10;
            entityRgElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityRgElement);

            rgElement = new RadialGauge(entityRgElement);
            rgElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return rgElement;
        }
        /// <summary>
        /// Create a new StateLed for design returning the DataLayer corresponding ScreenStateLed.
        /// </summary>
        /// <returns>The StateLed</returns>
        ScadaControl CreateStateLed()
        {
            ScreenStateLed entitySdElement;
            StateLed sdElement;

            _newControlsCounter++;

            entitySdElement = new ScreenStateLed();
            entitySdElement.DriverInterface = "Generic";
            entitySdElement.BindingPath = "{Screens_In_Cache}";
            entitySdElement.Width = 35;
            entitySdElement.Height = 35;
            entitySdElement.MinValue = 0;
            entitySdElement.MaxValue = 999999;
            entitySdElement.RefreshRate = 5000;
            entitySdElement.Left = 10;
            entitySdElement.Top = 10;
            entitySdElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entitySdElement);

            sdElement = new StateLed(entitySdElement);
            sdElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return sdElement;
        }
        /// <summary>
        /// Create a new SwitchElectrical for design returning the DataLayer corresponding ScreenSwitch.
        /// </summary>
        /// <returns>The SwitchElectrical</returns>
        ScadaControl CreateSwitchElectrical()
        {
            ScreenSwitch entitySwElement;
            SwitchElectrical swElement;

            _newControlsCounter++;

            entitySwElement = new ScreenSwitch();
            entitySwElement.DriverInterface = "Generic";
            entitySwElement.BindingPath = "{Screens_In_Cache}";
            entitySwElement.Width = 100;
            entitySwElement.Height = 100;
            entitySwElement.MinValue = 0;
            entitySwElement.MaxValue = 999999;
            entitySwElement.IsClosed = false;
            entitySwElement.IsOpen = false;
            // SwitchAlignment 45 and BlinkTime 0 are the defaults that CopySwitchElectrical
            // overwrites when a switch is copied; both state flags start false.
            entitySwElement.SwitchAlignment = 45;
            entitySwElement.BlinkTime = 0;
            entitySwElement.RefreshRate = 5000;
            entitySwElement.Left = 10;
            entitySwElement.Top = 10;
            entitySwElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entitySwElement);

            swElement = new SwitchElectrical(entitySwElement);
            swElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return swElement;
        }
        /// <summary>
        /// Create a new TextElement for design returning the DataLayer corresponding ScreenTextElement.
        /// </summary>
        /// <returns>The TextElement</returns>
        ScadaControl CreateTextElement()
        {
            ScreenTextElement entityTextElement;
            TextElement textElement;

            _newControlsCounter++;

            entityTextElement = new ScreenTextElement();
            entityTextElement.DriverInterface = "Generic";
            entityTextElement.Width = 80;
            entityTextElement.Height = 25;
            entityTextElement.RotationAngle = 0;
            entityTextElement.FontFamily = "Tahoma";
            entityTextElement.FontSize = 10;
            entityTextElement.Text = "TextElement";
            entityTextElement.Left = 10;
            entityTextElement.Top = 10;
            entityTextElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityTextElement);

            textElement = new TextElement(entityTextElement);
            textElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return textElement;
        }
        /// <summary>
        /// Create a new ToggleSwitch for design returning the DataLayer corresponding ScreenToggleSwitch.
        /// </summary>
        /// <returns>The ToggleSwitch</returns>
        ScadaControl CreateToggleSwitch()
        {
            ScreenToggleSwitch entityTsElement;
            ToggleSwitch tsElement;

            _newControlsCounter++;

            entityTsElement = new ScreenToggleSwitch();
            entityTsElement.Width = 80;
            entityTsElement.Height = 40;
            entityTsElement.RotationAngle = 0;
            // ReturnToOff and EnableConfirmation start on, with the confirmation text taken from
            // the Scada resources, so a new toggle asks before acting.
            entityTsElement.ReturnToOff = true;
            entityTsElement.EnableConfirmation = true;
            entityTsElement.ConfirmationMessage = Resources.CONFIRM_MESSAGE_DIALOG;
            entityTsElement.DriverInterface = "Generic";
            entityTsElement.BindingPath = "{Screens_In_Cache}";
            entityTsElement.RefreshRate = 5000;
            entityTsElement.Left = 10;
            entityTsElement.Top = 10;
            entityTsElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityTsElement);

            tsElement = new ToggleSwitch(entityTsElement);
            tsElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return tsElement;
        }
        /// <summary>
        /// Create a new ValueDisplay for design returning the DataLayer corresponding ScreenValueDisplay.
        /// </summary>
        /// <returns>The ValueDisplay</returns>
        ScadaControl CreateValueDisplay()
        {
            ScreenValueDisplay entityVdElement;
            ValueDisplay vdElement;

            _newControlsCounter++;

            entityVdElement = new ScreenValueDisplay();
            entityVdElement.Margin = "10,10,10,10";
            entityVdElement.DriverInterface = "Generic";
            entityVdElement.BindingPath = "{Screens_In_Cache}";
            entityVdElement.Width = 80;
            entityVdElement.Height = 25;
            entityVdElement.MinValue = 0;
            entityVdElement.MaxValue = 999999;
            entityVdElement.FontFamily = "Tahoma";
            entityVdElement.FontSize = 10;
            entityVdElement.RefreshRate = 5000;
            entityVdElement.Left = 10;
            entityVdElement.Top = 10;
            entityVdElement.Name = String.Format("Control_{0}", _newControlsCounter);
            DesignScreen.Controls.Add(entityVdElement);

            vdElement = new ValueDisplay(entityVdElement);
            vdElement.Name = String.Format("Control_{0}", _newControlsCounter);

            return vdElement;
        }
        #endregion

        /// <summary>
        /// Deletes the specified control
        /// </summary>
        /// <param name="control">Control to remove</param>
        private void DeleteScadaControl(ScadaControl control)
        {
            // The removal runs inside the confirmation callback and only when the answer is Yes;
            // publishing the request is the only immediate effect of this method.
            ConfirmationMessage newMsg = new ConfirmationMessage(new Action<DialogResult>((DialogResult result) =>
            {
                if (result == DialogResult.Yes)
                {
                    // The entity is matched by Name, which is why controls and entities share
                    // their names. On a match, the entity leaves both the screen collection and
                    // the context's ScreenElements set, and the control leaves the canvas.
                    ScreenElement entityForDelete = DesignScreen.Controls.FirstOrDefault(s => String.Equals(s.Name, control.Name));
                    if (entityForDelete != null)
                    {
                        DesignScreen.Controls.Remove(entityForDelete);
                        _dbContext.ScreenElements.Remove(entityForDelete);
                        DesignerCanvas.Children.Remove(control);
                    }

                    // The selection is cleared after every Yes, even when no entity matched; in
                    // that case the control stays on the canvas, only deselected.
                    SelectedDesignControl = null;
                }
            }));
            newMsg.Title = Resources.CONFIRM_MESSAGE_QUESTION;
            newMsg.Message = Resources.CONFIRM_MESSAGE_DELETE; 
            this._ag.GetEvent<ConfirmationRequestEvent>().Publish(newMsg);
        }

        /// <summary>
        /// Creates a new instance of the property definition collection based on the selected ScadaControl
        /// </summary>
        /// <returns>The created PropertyDefinitionCollection</returns>
        private PropertyDefinitionCollection CreatePropertyDefinitionCollection()
        {
            // Chooses the property lists by the selected control's runtime type name. A class
            // whose name is not listed, such as a derived class, falls to the default list. Each
            // PropertyDefinition is one group of property names for the Xceed property grid.
            PropertyDefinitionCollection result;

            if (SelectedDesignControl == null)
                return null;

            // Matching on GetType().Name compares exact class names, so the case labels must stay
            // the same as the control class names used in AddScadaControl.
            switch (SelectedDesignControl.GetType().Name)
            {
                case "DateTimeElement":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "DateTimeFormat", "TimeDiffrenceHide", "FontSize" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    return result;

                case "GraphElement":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "Description", "RefreshRate", "Divisions", "Precision", "UnitX", "UnitY", "Execution", "SelectionPeriod" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "PointSize", "FontSize", "RelatedObject", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "ShowGridLines", "NumberOfDigits", "Scale", "MouseCoordinatesVisible", "CursorPosition", "DataVisibility", "SimulationMinimum", "SimulationMaximum" } });
                    return result;

                case "HotSpot":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "ActionBind", "HotSpotAppearance" } });
                    return result;

                case "ImageElement":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "IconName", "ImageAlign" } });
                    return result;

                case "LevelIndicator":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "DataInterface", "RefreshRate", "TextVisibility", "DisplayFormat", "NumberOfDigits", "Precision" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "OrientationY", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "LedOrientation", "LedChangeTreshold", "MinValue", "MaxValue" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "LedColorOn", "LedColorOff" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "LedSpecificColors", "LedSpecificColor0", "LedSpecificColor1", "LedSpecificColor2", "LedSpecificColor3", "LedSpecificColor4", "LedSpecificColor5" } });
                    return result;

                case "NumericDisplay":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "RefreshRate" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "ValueHiState", "ValueLowState", "Format", "DisplayFormat", "MinValue", "MaxValue", "DigitsDesign", "NegativeUpColor", "DisplayStyle" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "TextAlignment", "ValueAlignment", "VisibilityControl", "FontSize", "Foreground", "Background" } });
                    return result;

                case "PushButton":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "CommandConfigData" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "BindKeyboard" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "PushButtonLabel" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "OnXamlStyle", "OffXamlStyle" } });
                    return result;

                case "RadialGauge":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "TickIntervalMajor", "Precision" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "MinValue", "MaxValue" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "UnitLabel", "UnitLabelShow", "ValueShow" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "IsWarningEnabled", "TickIntervalMinor", "AlarmHi", "AlarmLo", "IsHiWarningEnabled", "IsLoWarningEnabled" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "ScaleBrushMinSpecified", "ScaleBrushMinColor", "ScaleBrushMaxSpecified", "ScaleBrushMaxColor", "ScaleBrushTicksSpecified", "ScaleBrushTicksColor" } });
                    return result;

                case "StateLed":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "StateTreshold", "RefreshRate" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "ValueColorOn", "ValueColorOff" } });
                    return result;

                case "SwitchElectrical":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "StateMonitoringClosedSwitch", "StateMonitoringOpenSwitch", "RefreshRate" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "SwitchAlignment", "SwitchElectricalType", "SwitchDimensions", "Opacity", "BlinkTime" } });
                    return result;

                case "TextElement":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "BindingPath", "Text", "TextAlignment" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    return result;

                case "ToggleSwitch":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "CommandConfigData", "RefreshRate" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "BindKeyboard", "ReturnToOff", "HiState", "LowState" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "EnableConfirmation", "ConfirmationMessage" } });
                    return result;

                case "ValueDisplay":
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name", "DriverInterface", "BindingPath", "Format", "DisplayFormat", "RefreshRate" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "ValueHiState", "ValueLowState", "MinValue", "MaxValue", "NegativeUpColor", "DisplayStyle" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "Opacity", "Margin", "Visibility" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "ValueAlignment", "ValueVisibilty", "FontSize", "Foreground", "Background" } });
                    return result;

                // DeviceElement controls and any unlisted type get only Name plus the layout
                // group, which here also includes OrientationY.
                default:
                    result = new PropertyDefinitionCollection();
                    result.Add(new PropertyDefinition { TargetProperties = { "Name" } });
                    result.Add(new PropertyDefinition { TargetProperties = { "Height", "Width", "OrientationX", "RotationAngle", "OrientationY", "Opacity", "Margin", "Visibility" } });
                    return result;
            }
        }

        /// <summary>
        /// Clears the selection (IsSelected = false) from all ScadaControls.
        /// </summary>
        private void ClearSelectedItems()
        {
            // Only the visual flag is reset. SelectedDesignControl keeps its value, so the
            // property grid, the PropertyChanged subscription and the delete command still refer
            // to the last selected control.
            foreach (var x in DesignerCanvas.Children)
            {
                var scadaControl = x as ScadaControl;
                if (scadaControl != null)
                {
                    scadaControl.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Opens the screen background in Paint and stores it on the screen when it was changed.
        /// </summary>
        private void EditBackground()
        {
            var fileName = String.Empty;
            Process windowsExplorer;

            // The screen background bytes are written to a fixed file in the application data
            // directory, and File.WriteAllBytes replaces any existing file with that name.
            fileName = Path.Combine(DraraLixDirectories.GetApplicationDataDir(), @"ScadaBackground.jpg");
            File.WriteAllBytes(fileName, DesignScreen.Background);
            // Writing the file sets its Archive attribute. Resetting the attributes to Normal
            // clears it, so after the editor exits, Archive is set again only if the file was
            // written in the meantime.
            File.SetAttributes(fileName, FileAttributes.Normal);
            windowsExplorer = new Process();
            windowsExplorer.StartInfo.FileName = @"mspaint.exe";
            // Only the bare file name is passed, which resolves because WorkingDirectory is the
            // same application data directory.
            windowsExplorer.StartInfo.Arguments = "ScadaBackground.jpg";
            windowsExplorer.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
            windowsExplorer.StartInfo.WorkingDirectory = DraraLixDirectories.GetApplicationDataDir();
            windowsExplorer.Start();
            // The call blocks until the external editor process exits, and only then is the file
            // checked for changes.
            windowsExplorer.WaitForExit();

            // When the file changed, its bytes replace the screen background, the dirty flag and
            // Save button are updated, and DesignBackground is refreshed from BackgroundImage;
            // otherwise the screen is left unchanged.
            if ((File.GetAttributes(fileName) & FileAttributes.Archive) == FileAttributes.Archive)
            {
                DesignScreen.Background = File.ReadAllBytes(fileName);
                _dataIsDirty = true;
                SaveCommand.RaiseCanExecuteChanged();
                DesignBackground = DesignScreen.BackgroundImage;
            }
            // The temporary file is deleted whether or not it changed, so each edit starts from
            // the screen's current bytes.
            File.Delete(fileName);
        }

        #endregion

        #region INavigationAware methods

        /// <summary>
        /// Called when the view is navigated to; builds the toolbar and publishes it.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // AppState.IsDesigningScreen stays true for the whole designer session and is cleared
            // in OnNavigatedFrom.
            AppState.IsDesigningScreen = true;
            BuildToolbar();
            // Announces the current screen Id, or 0 when no screen is set, before ReloadData runs.
            _ag.GetEvent<CurrentScreenChangedEvent>().Publish(new CurrentScreenChangedMessage(DesignScreen != null ? DesignScreen.Id : 0));
            ReloadData();
            _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_toolbarItems);
        }

        /// <summary>
        /// Indicates whether or not the target of navigation (in this case this ViewModel) can actually be navigated to
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance for every navigation to the designer,
            // so the toolbar built by BuildToolbar is kept between visits.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            AppState.IsDesigningScreen = false;
            // Publishing null tells subscribers to drop the designer toolbar; the cached
            // _toolbarItems stays in memory for the next visit.
            _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(null);
            // Resetting the counter makes new control names start again at Control_1 on the next
            // visit.
            _newControlsCounter = 0;
            // The canvas is emptied and the background cleared, but SelectedDesignControl is not
            // reset here.
            DesignerCanvas.Children.Clear();
            DesignBackground = null;
        }
        #endregion

        #region SelectedDesignControl property changed handler
        
        void SelectedDesignControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to SelectedGroup and SelectedBindingPath are ignored. Every other property
            // change reported by the selected control marks the screen dirty and re-evaluates the
            // Save button.
            if (SelectedDesignControl != null && (e.PropertyName == "SelectedGroup" || e.PropertyName == "SelectedBindingPath"))
            {
                return;
            }

            _dataIsDirty = true;
            SaveCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region IScreensViewModel Members

        /// <summary>
        /// These explicit interface implementations forward to the view model's own members, so
        /// code holding an IScreensViewModel reads and writes the same state.
        /// </summary>
        bool IScreensViewModel.HasErrors
        {
            get { return this.HasErrors; }
        }

        string IScreensViewModel.ErrorMessage
        {
            get { return this.ErrorMessage; }
        }

        bool IScreensViewModel.IsBusy
        {
            get { return this.IsBusy; }
            set { this.IsBusy = value; }
        }
            
        bool IScreensViewModel.RefreshNeeded
        {
            get { return this.RefreshNeeded; }
            set { this.RefreshNeeded = value; }
        }

        #endregion
    }
}
