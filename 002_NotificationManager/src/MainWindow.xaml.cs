/*
 * Shows product notifications fetched from a web service and keeps each user's dismiss, postpone
 * and last-run choices in an XML file under the roaming application data folder. The constructor
 * applies a per-user policy, loads or creates the XML document and stamps the last-run time. In
 * silent mode it fetches notifications at once and closes unless one would be shown; otherwise
 * fetching runs on a background worker once the window has rendered, while a progress bar cycles.
 * Visible combines the per-type policy with the Dismiss and Postpone attributes and serves as the
 * list filter. The click handlers change only the in-memory document, which CleanupOnClose saves
 * when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using System.Linq;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;
using System.ServiceModel;
using System.Windows.Input;

namespace NotificationManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// File name only; the constructor places it in a folder named by a registry value under
        /// the user's roaming application data directory.
        /// </summary>
        public const string XMLConfigurationFileName = "NotificationManager.xml";
        /// <summary>
        /// Element and attribute names of the settings document: a Notifications root with run-wide
        /// attributes (LastRun, ProductCode, Version, IncludeTest) and one Notification child per
        /// Id carrying Dismiss and Postpone.
        /// </summary>
        public const string XMLNotificationsNode = "Notifications";
        public const string XMLNotificationNode = "Notification";
        public const string XMLIdAttribute = "Id";
        public const string XMLDismissAttribute = "Dismiss";
        public const string XMLPostponeAttribute = "Postpone";
        public const string XMLProductCodeAttribute = "ProductCode";
        public const string XMLVersionAttribute = "Version";
        public const string XMLIncludeTestAttribute = "IncludeTest";
        public const string XMLLastRunAttribute = "LastRun";

        /// <summary>
        /// Looks up localized strings in the CPPCLRResourceProvider assembly, such as the message
        /// for the policy-disabled case.
        /// </summary>
        public ResourceManager rm;
        BackgroundWorker backgroundWorker;
        /// <summary>
        /// Holds what the service returned; it stays null if the fetch failed or the service
        /// returned nothing, and the two cases are told apart by NotificationsLoaded.
        /// </summary>
        ObservableCollection<NotificationService.Notification> Notifications;
        XmlDocument xmlDoc;
        System.IO.FileInfo XMLFileInfo;
        /// <summary>
        /// Set only after a successful service call, so the window closes instead of showing a list
        /// when fetching failed.
        /// </summary>
        bool NotificationsLoaded;

        string AssemblyTitle()
        {
            // Takes the first AssemblyTitleAttribute of this assembly for message box captions; it
            // assumes the attribute is present.
            Assembly assembly = this.GetType().Assembly;
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            return ((AssemblyTitleAttribute)attributes[0]).Title;
        }

        public XmlNode NotificationNode(Guid Id)
        {
            // translate lowercases A-F and deletes the braces, because '{' and '}' have no
            // counterpart in the replacement string. A stored Id of "{1234ABCD-...}" becomes
            // "1234abcd-...", which matches Id.ToString() in its default hyphenated form once
            // lowercased.
            return xmlDoc.SelectSingleNode("//Notification[translate(@Id, 'ABCDEF{}', 'abcdef')='" + Id.ToString().ToLower() + "']");
        }

        /// <summary>
        /// Empty delegate that Window_ContentRendered invokes at Background priority so that
        /// pending rendering runs while the UI thread waits.
        /// </summary>
        delegate void DummyDelegate();

        public bool Dismissed(Guid Id)
        {
            XmlNode xmlNode = NotificationNode(Id);
            if (xmlNode != null)
            {
                XmlNode xmlDismissNode = xmlNode.Attributes.GetNamedItem(XMLDismissAttribute);
                // Convert.ToBoolean accepts "True"/"true" and "False"/"false"; any other non-empty
                // text throws FormatException, which reaches the caller.
                if ((xmlDismissNode != null) && (xmlDismissNode.InnerText != String.Empty) && (Convert.ToBoolean(xmlDismissNode.InnerText) == true))
                {
                    return true;
                }
            }
            return false;
        }

        public bool Postponed(Guid Id)
        {
            XmlNode xmlNode = NotificationNode(Id);
            if (xmlNode != null)
            {
                XmlNode xmlPostponeNode = xmlNode.Attributes.GetNamedItem(XMLPostponeAttribute);
                // The date is parsed with the en-US short date pattern (M/d/yyyy), which
                // Postpone_Click writes with the same culture. The parsed value is midnight at the
                // start of that day, so the notification reappears as soon as the chosen day
                // begins.
                if ((xmlPostponeNode != null) && (xmlPostponeNode.InnerText != String.Empty) && (DateTime.ParseExact(xmlPostponeNode.InnerText, CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat.ShortDatePattern, CultureInfo.CreateSpecificCulture("en-US")) > DateTime.Now))
                {
                    return true;
                }
            }
            return false;
        }

        public bool Visible(Guid Id)
        {
            // An Id that is not in Notifications stays visible as far as policy goes, and only
            // Dismiss and Postpone can hide it.
            bool visible = true;
            foreach (NotificationService.Notification notification in Notifications)
            {
                if (Id == notification.Id)
                {
                    string disableValue = null;
                    if (notification.Type == NotificationService.Type.Message)
                    {
                        disableValue = "DisableMessages";
                    }
                    else if (notification.Type == NotificationService.Type.Update)
                    {
                        disableValue = "DisableUpdates";
                    }
                    // Per-user policy value under the Notification Manager key: a nonzero
                    // DisableMessages or DisableUpdates hides every notification of that type.
                    object popupsPolicy = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER" + "\\" + CPPCLRResourceProvider.CPPDefines.CLR_REG_KEY_POLICY_ALL_VERSIONS + "\\" + "Notification Manager", disableValue, null);
                    if ((popupsPolicy != null) && (int)popupsPolicy != 0)
                    {
                        visible = false;
                        break;
                    }
                    // The first notification with a matching Id decides; later ones with the same
                    // Id are not checked.
                    visible = true;
                    break;
                }
            }
            // Used both by the silent-mode check in the constructor and as the list box filter, so
            // either path hides the same items.
            return (visible && (!Dismissed(Id)) && (!Postponed(Id)));
        }

        public MainWindow()
        {
            try
            {
                rm = new ResourceManager("CPPCLRResourceProvider.Resources", Assembly.GetAssembly(typeof(CPPCLRResourceProvider.CPPDefines)));
                // A nonzero DisableNotificationManager value in the user's policy key closes the
                // window before any file or service access, with a message only in interactive
                // mode.
                object notificationsPolicy = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER" + "\\" + CPPCLRResourceProvider.CPPDefines.CLR_REG_KEY_POLICY_ALL_VERSIONS + "\\" + "Notification Manager", "DisableNotificationManager", null);
                if ((notificationsPolicy != null) && (int)notificationsPolicy != 0)
                {
                    if (App.SilentMode==false)
                    {
                        MessageBox.Show(rm.GetString("ActionDisabledByGPO"), AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    Close();
                    return;
                }
                object userAppData = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE" + "\\" + CPPCLRResourceProvider.CPPDefines.CLR_REG_KEY_GLOBAL, CPPCLRResourceProvider.CPPDefines.CLR_REG_VALUE_APPDATADIRUSER, null);
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // The subfolder name comes from a machine-wide registry value and is combined with
                // the user's roaming application data path.
                XMLFileInfo = new System.IO.FileInfo(System.IO.Path.Combine(appData, userAppData.ToString() + "\\" + XMLConfigurationFileName));
                xmlDoc = new XmlDocument();
                if (XMLFileInfo.Exists)
                {
                    xmlDoc.Load(XMLFileInfo.FullName);
                }
                else
                {
                    // A new document gets an XML declaration and an empty Notifications root, so
                    // the XPath lookups below always find the root.
                    XmlNode xmlDeclarationNode = xmlDoc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
                    xmlDoc.AppendChild(xmlDeclarationNode);
                    XmlElement xmlNotificationsRootNode = xmlDoc.CreateElement(XMLNotificationsNode);
                    xmlDoc.AppendChild(xmlNotificationsRootNode);
                }
                XmlNode xmlNotificationsNode = xmlDoc.SelectSingleNode("//Notifications");
                if (xmlNotificationsNode.Attributes.GetNamedItem(XMLLastRunAttribute) == null)
                {
                    XmlAttribute xmlLastRunAttribute = xmlDoc.CreateAttribute(XMLLastRunAttribute);
                    xmlNotificationsNode.Attributes.Append(xmlLastRunAttribute);
                }
                if (App.SilentMode && xmlNotificationsNode.Attributes[XMLLastRunAttribute].Value != String.Empty)
                {
                    // LastRun holds whole seconds (Ticks / TicksPerSecond). For example, if the
                    // last run was 1000 seconds ago and SilentModeCheckFrequency is 3600, then
                    // 1000 < 3600 and the silent run ends without contacting the service.
                    if (((DateTime.Now.Ticks / TimeSpan.TicksPerSecond) - Convert.ToInt64(xmlNotificationsNode.Attributes[XMLLastRunAttribute].Value)) < NotificationManager.Properties.Settings.Default.SilentModeCheckFrequency)
                    {
                        Close();
                        return;
                    }
                }
                // The stamp is written only in memory. It reaches disk when Close runs
                // CleanupOnClose, which also covers the silent-mode exits below.
                xmlNotificationsNode.Attributes[XMLLastRunAttribute].Value = (DateTime.Now.Ticks / TimeSpan.TicksPerSecond).ToString();
                if (App.SilentMode)
                {
                    // Silent mode fetches synchronously here, so the window is built only when at
                    // least one notification passes Visible.
                    GetNotifications();
                    bool closeSilentMode = true;
                    if (NotificationsLoaded)
                    {
                        if (Notifications != null)
                        {
                            foreach (NotificationService.Notification notification in Notifications)
                            {
                                if (Visible(notification.Id))
                                {
                                    closeSilentMode = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (closeSilentMode)
                    {
                        Close();
                        return;
                    }
                }
                // InitializeComponent runs only after every early exit, so those exits happen
                // while IsInitialized is still false, which Close relies on.
                InitializeComponent();
                if (App.SilentMode)
                {
                    ProgressBar.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
                Close();
            }
        }

        private void URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The exact type is compared, so subclasses of Hyperlink or Button are ignored.
                // The URL is taken from the element's Tag.
                if (sender.GetType() == typeof(Hyperlink))
                {
                    StartUrl(((Hyperlink)sender).Tag.ToString());
                }
                else if (sender.GetType() == typeof(Button))
                {
                    StartUrl(((Button)sender).Tag.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private static void StartUrl(string url)
        {
            Uri uri;
            // Only absolute http or https URIs are opened; anything else is ignored without a
            // message.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
        }

        private void Dismiss_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Tag is bound dynamically and must hold a Guid at run time for the call to
                // NotificationNode(Guid) to bind.
                XmlNode xmlNode = NotificationNode(((dynamic)sender).Tag);
                if (xmlNode == null)
                {
                    // With no Notification element for this Id yet, one is created with the Id in
                    // braced form ("B") and appended under the root.
                    xmlNode = xmlDoc.CreateElement(XMLNotificationNode);
                    XmlAttribute xmlAttribute = xmlDoc.CreateAttribute(XMLIdAttribute);
                    xmlAttribute.Value = ((dynamic)sender).Tag.ToString("B");
                    xmlNode.Attributes.Append(xmlAttribute);
                    xmlNode = xmlDoc.DocumentElement.AppendChild(xmlNode);
                }
                XmlAttribute xmlDismissAttribute = xmlNode.Attributes.GetNamedItem(XMLDismissAttribute) as XmlAttribute;
                if (xmlDismissAttribute == null)
                {
                    xmlDismissAttribute = xmlDoc.CreateAttribute(XMLDismissAttribute);
                    xmlDismissAttribute = xmlNode.Attributes.Append(xmlDismissAttribute);
                }
                // Writes "True", the same text ResetDismissed_Click matches in its XPath.
                xmlDismissAttribute.Value = true.ToString();
                // Refresh re-applies the Visible filter, so the dismissed item disappears from the
                // list at once.
                NotificationsListBox.Items.Refresh();
                ResetDismissedButton.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Postpone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                XmlNode xmlNode = NotificationNode(((dynamic)sender).Tag);
                if (xmlNode == null)
                {
                    xmlNode = xmlDoc.CreateElement(XMLNotificationNode);
                    XmlAttribute xmlAttribute = xmlDoc.CreateAttribute(XMLIdAttribute);
                    xmlAttribute.Value = ((dynamic)sender).Tag.ToString("B");
                    xmlNode.Attributes.Append(xmlAttribute);
                    xmlNode = xmlDoc.DocumentElement.AppendChild(xmlNode);
                }
                XmlAttribute xmlPostponeAttribute = xmlNode.Attributes.GetNamedItem(XMLPostponeAttribute) as XmlAttribute;
                if (xmlPostponeAttribute == null)
                {
                    xmlPostponeAttribute = xmlDoc.CreateAttribute(XMLPostponeAttribute);
                    xmlPostponeAttribute = xmlNode.Attributes.Append(xmlPostponeAttribute);
                }
                // The date picker is found by name among the descendants of the button's visual
                // parent, that is, within the same item template.
                DatePicker PostponeDatePicker = FindChild<DatePicker>(VisualTreeHelper.GetParent((dynamic)sender), "PostponeDatePicker");
                // SelectedDate.Value throws when no date is chosen; the exception is caught below
                // and shown, and the empty Postpone attribute created above is kept.
                xmlPostponeAttribute.Value = PostponeDatePicker.SelectedDate.Value.ToString("d", new CultureInfo("en-US"));
                NotificationsListBox.Items.Refresh();
                ResetPostponedButton.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. A child of type T whose name does not match is
        /// skipped without searching inside it, and an empty childName returns the first T found.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
            where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            T foundChild = null;
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T typedChild = child as T;
                if (typedChild == null)
                {
                    foundChild = FindChild<T>(child, childName);
                    if (foundChild != null)
                    {
                        break;
                    }
                }
                else if (!String.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }
            return foundChild;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ResetDismissed_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The match is case-sensitive against "True". Matching nodes are set to "False"
                // rather than having the attribute removed.
                XmlNodeList xmlNodes = xmlDoc.SelectNodes("//Notification[@Dismiss='" + true.ToString() + "']");
                if (xmlNodes.Count > 0)
                {
                    foreach (XmlNode xmlNode in xmlNodes)
                    {
                        xmlNode.Attributes[XMLDismissAttribute].Value = false.ToString();
                    }
                    NotificationsListBox.Items.Refresh();
                    ResetDismissedButton.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ResetPostponed_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Selects every Notification that has a Postpone attribute, whether or not its
                // date has passed, and removes that attribute.
                XmlNodeList xmlNodes = xmlDoc.SelectNodes("//Notification[count(@Postpone)>0]");
                if (xmlNodes.Count > 0)
                {
                    foreach (XmlNode xmlNode in xmlNodes)
                    {
                        XmlAttribute xmlPostponeAttribute = xmlNode.Attributes.GetNamedItem(XMLPostponeAttribute) as XmlAttribute;
                        xmlNode.Attributes.Remove(xmlPostponeAttribute);
                    }
                    NotificationsListBox.Items.Refresh();
                    ResetPostponedButton.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GetNotifications()
        {
            NotificationService.NotificationServiceClient client = null;
            try
            {
                XmlNode xmlNotificationsNode = xmlDoc.SelectSingleNode("//Notifications");
                // Creates the Windows Installer COM object from its ProgID to look up the
                // installed product.
                Type installerType = Type.GetTypeFromProgID("WindowsInstaller.Installer");
                WindowsInstaller.Installer installer = Activator.CreateInstance(installerType) as WindowsInstaller.Installer;
                Guid productCode;
                // A ProductCode attribute in the settings file overrides detection. Otherwise the
                // product is the first client of the Notification Manager component, and an empty
                // client list throws into the catch below.
                if (xmlNotificationsNode.Attributes.GetNamedItem(XMLProductCodeAttribute) == null)
                {
                    Guid notificationManagerComponentId = new Guid(CPPCLRResourceProvider.CPPDefines.CLR_NOTIFICATION_MANAGER_COMPONENT_ID);
                    WindowsInstaller.StringList componentClients = installer.get_ComponentClients(notificationManagerComponentId.ToString("B"));
                    productCode = new Guid(componentClients[0]);
                }
                else
                {
                    productCode = new Guid(xmlNotificationsNode.Attributes[XMLProductCodeAttribute].Value);
                }
                string productVersion;
                // A Version attribute in the file likewise overrides the installed product's
                // VersionString.
                if (xmlNotificationsNode.Attributes.GetNamedItem(XMLVersionAttribute) == null)
                {
                    productVersion = installer.get_ProductInfo(productCode.ToString("B"), "VersionString");
                }
                else
                {
                    productVersion = xmlNotificationsNode.Attributes[XMLVersionAttribute].Value;
                }
                installer = null;
                bool includeTest = false;
                if (xmlNotificationsNode.Attributes.GetNamedItem(XMLIncludeTestAttribute) != null)
                {
                    includeTest = Convert.ToBoolean(xmlNotificationsNode.Attributes[XMLIncludeTestAttribute].Value);
                }
                client = new NotificationService.NotificationServiceClient();
                // Sends product, version, current UI culture name and the IncludeTest flag. Close
                // runs only after the call succeeds, and NotificationsLoaded is set last.
                Notifications = client.GetNotifications(productCode, productVersion, CultureInfo.CurrentUICulture.ToString(), includeTest);
                client.Close();
                NotificationsLoaded = true;
            }
            catch (Exception ex)
            {
                if (client != null)
                {
                    // Abort rather than Close, since a channel that failed may not close cleanly.
                    client.Abort();
                }
                // Silent mode hides only the exact EndpointNotFoundException type (service
                // unreachable); every other error is still shown.
                if ((App.SilentMode == false) || (typeof(EndpointNotFoundException) != ex.GetType()))
                {
                    MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs GetNotifications on the worker thread, so in interactive mode it fills
            // Notifications and NotificationsLoaded off the UI thread.
            GetNotifications();
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when the worker finishes; the polling loop in Window_ContentRendered also ends
            // because IsBusy becomes false.
            ProgressBar.Visibility = Visibility.Hidden;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            Cursor saveCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.Wait;
                if (App.SilentMode == false)
                {
                    // The worker is defined as a window resource. Keeping it in a field lets
                    // Window_Closing check whether it is still running.
                    backgroundWorker = (BackgroundWorker)this.FindResource("backgroundWorker");
                    backgroundWorker.RunWorkerAsync(this);
                    // The bar steps by 10 every 500 ms. At 100, i is reset to 0 and the loop's
                    // increment makes it 10, so the bar cycles until the worker finishes.
                    for (int i = 0; i <= 100; i += 10)
                    {
                        ProgressBar.Value = i;
                        if (i == 100)
                        {
                            i = 0;
                        }
                        // Invoking an empty delegate at Background priority lets queued rendering
                        // and input run before the UI thread sleeps again.
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new DummyDelegate(delegate { }));
                        Thread.Sleep(500);
                        if (backgroundWorker.IsBusy == false)
                        {
                            break;
                        }
                    }
                }
                // In silent mode the constructor already loaded the notifications, so execution
                // falls straight through to here.
                if (NotificationsLoaded == false)
                {
                    Close();
                    return;
                }
                else
                {
                    if (Notifications == null)
                    {
                        NoNotificationsAvailableTextBlock.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // The reset buttons are enabled only when at least one returned
                        // notification is currently dismissed or postponed.
                        foreach (NotificationService.Notification notification in Notifications)
                        {
                            if (Dismissed(notification.Id) == true)
                            {
                                ResetDismissedButton.IsEnabled = true;
                            }
                            if (Postponed(notification.Id) == true)
                            {
                                ResetPostponedButton.IsEnabled = true;
                            }
                        }
                    }
                    NotificationsListBox.ItemTemplate = this.FindResource("ListBoxType1") as DataTemplate;
                    NotificationsListBox.ItemsSource = Notifications;
                    // The filter is set after ItemsSource so that Items.Refresh in the click
                    // handlers re-evaluates Visible for every item.
                    NotificationsListBox.Items.Filter = item => Visible(((NotificationService.Notification)item).Id);
                    CloseButton.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
                Close();
            }
            // Restored outside the try block so that the cursor also returns after an error.
            this.Cursor = saveCursor;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (backgroundWorker != null)
            {
                if (backgroundWorker.IsBusy)
                {
                    // Closing is refused while the worker is still fetching.
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Hides Window.Close. Before InitializeComponent, that is for the constructor's early
        /// exits, the document is saved here directly. After that, saving is left to Window_Closed,
        /// which also calls CleanupOnClose.
        /// </summary>
        private void Close()
        {
            if (!this.IsInitialized)
            {
                CleanupOnClose();
            }
            base.Close();
        }

        private void CleanupOnClose()
        {
            try
            {
                if (xmlDoc != null)
                {
                    // Creates the settings folder if needed, so the first save also works when it
                    // does not yet exist.
                    XMLFileInfo.Directory.Create();
                    xmlDoc.Save(XMLFileInfo.FullName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyTitle(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            CleanupOnClose();
        }
    }
}
