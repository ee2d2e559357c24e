/*
 * Drives a window that searches for service centers by city or zip code and radius, and shows them
 * on an HTML map in an embedded browser. Each map view is built the same way: an HTML template
 * embedded in the assembly is read, its bracketed placeholders are filled with coordinates, the
 * country name, labels and center data, and the result is passed to Browser.NavigateToString. Most
 * input is forwarded to the SCLMapVM in the DataContext, which holds the search, the results and
 * the show flags. Hiding the count and list before a search means the list's later visibility
 * change rebuilds the map with all results. Selecting one center redraws the map at that center
 * with a popup of its details, and the error block becoming visible resets the map to its default
 * view.
 */
using ContactTechnicalSupport.ViewModel;
using System.Collections.Generic;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IXVEVO.SupportAssistant.Engine.Contact.Location;
using IXVEVO.SupportAssistant.Service.ServiceCenters;

namespace ContactTechnicalSupport
{
    public partial class SCLMap : Window
    {
        /// <summary>
        /// Localized labels, each with a trailing space so the value follows the label directly.
        /// They head the lines of the selected-center popup and, wrapped in quotes, fill the label
        /// placeholders of the all-centers map.
        /// </summary>
        private string Telephone = localize.getResourceTranslation("Telephone") + " ";
        private string Address = localize.getResourceTranslation("Address") + " ";
        private string Distance = localize.getResourceTranslation("Distance") + " ";
        private string Website = localize.getResourceTranslation("Website") + " ";
        private string WorkingHour = localize.getResourceTranslation("WorkingHour") + " ";
        private string Email = localize.getResourceTranslation("PROF_MyProfile_Email") + " ";
        private string Zip = localize.getResourceTranslation("Zip") + " ";

        public SCLMap()
        {
            InitializeComponent();
            // Setup that needs the named controls and the DataContext waits for Loaded. KeyDown is
            // handled at window level, so an Enter that reaches the window starts a search.
            Loaded += new RoutedEventHandler(SCLMap_Loaded);
            KeyDown += SCLMap_KeyDown;
        }

        private void ZoomOut_Click(object sender, RoutedEventArgs e)
        {
            // The bound is checked before the step, so the value can pass it by up to one step:
            // 0.55 becomes 0.45, and further clicks are then ignored.
            if (this.zoom.Value > 0.5)
            {
                this.zoom.Value -= 0.1;
            }
        }

        private void ZoomIn_Click(object sender, RoutedEventArgs e)
        {
            // Same guarded step upward: 3.95 becomes 4.05, and further clicks are then ignored.
            if (this.zoom.Value < 4)
            {
                this.zoom.Value += 0.1;
            }
        }

        private void Open_Customer_feedback(object sender, RoutedEventArgs e)
        {
            // Nothing happens if the DataContext is not an SCLMapVM.
            SCLMapVM data = this.DataContext as SCLMapVM;
            if (data != null)
            {
                data.RunFeedback();
            }
        }

        /// <summary>
        /// The current zoom level and the inverse of the content scale are exposed as dependency
        /// properties so that bindings can use them. They are refreshed only in
        /// ContentScaleTransform_Changed and in Loaded.
        /// </summary>
        public static readonly DependencyProperty ZoomValueProperty =
            DependencyProperty.Register("ZoomValue", typeof(double), typeof(SCLMap));
        public static readonly DependencyProperty ZoomInverseProperty =
            DependencyProperty.Register("ZoomInverse", typeof(GeneralTransform), typeof(SCLMap));
        public double ZoomValue
        {
            get { return (double)GetValue(ZoomValueProperty); }
            set { SetValue(ZoomValueProperty, value); }
        }
        public GeneralTransform ZoomInverse
        {
            get { return (GeneralTransform)GetValue(ZoomInverseProperty); }
            set { SetValue(ZoomInverseProperty, value); }
        }
        private void ContentScaleTransform_Changed(object sender, EventArgs e)
        {
            // Runs whenever the scale transform changes, which keeps both properties in step with
            // the slider. The inverse undoes the scale: a 2x scale gives a 0.5x inverse.
            ZoomValue = this.zoom.Value;
            ZoomInverse = this.ContentScaleTransform.Inverse;
        }

        /// <summary>
        /// Enter runs the same search as the button, and only while the button is enabled. It
        /// first hides the count and list so that their visibility change triggers the map reload
        /// when the new results come in.
        /// </summary>
        void SCLMap_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return && Search.IsEnabled)
            {
                SCLMapVM data = this.DataContext as SCLMapVM;
                if (data != null)
                {
                    data.IsServiceCenterCountShow = false;
                    data.IsServiceCenterListShow = false;
                    data.SearchCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Copies the whole stream into fileName and replaces any existing file. The stream must
        /// support Length and Seek, and it is rewound to the start afterwards so the caller can
        /// read it again. Only the bytes actually read are written, so a stream that ends early
        /// gives a shorter file.
        /// </summary>
        public void StreamToFile(Stream stream, string fileName)
        {
            // store file into a byte[]; Read may return fewer bytes than asked, so it is called
            // until the array is full or the stream ends
            byte[] bytes = new byte[stream.Length];
            int count = 0;
            int read;
            while (count < bytes.Length && (read = stream.Read(bytes, count, bytes.Length - count)) > 0)
            {
                count += read;
            }
            stream.Seek(0, SeekOrigin.Begin);
            // create file with byte[]
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            using (BinaryWriter bw = new BinaryWriter(fs))
            {
                bw.Write(bytes, 0, count);
            }
        }

        # region Event and Method

        void SCLMap_Loaded(object sender, RoutedEventArgs e)
        {
            // The zoom buttons use the same localized string for their tooltip and their
            // automation name, so assistive tools read the tooltip text.
            ZoomOut.ToolTip = localize.getResourceTranslation("GLB_ZoomOutTip");
            ZoomIn.ToolTip = localize.getResourceTranslation("GLB_ZoomInTip");
            zoom.ToolTip = localize.getResourceTranslation("GLB_ZoomTip");
            ZoomOut.SetValue(System.Windows.Automation.AutomationProperties.NameProperty, localize.getResourceTranslation("GLB_ZoomOutTip"));
            ZoomIn.SetValue(System.Windows.Automation.AutomationProperties.NameProperty, localize.getResourceTranslation("GLB_ZoomInTip"));
            // ZoomInverse is set here as well, so it has a value even before the transform reports
            // a change.
            this.zoom.Value = 1;
            ZoomInverse = this.ContentScaleTransform.Inverse;
            // Setting the text raises txtRadius_TextChanged, which stores a radius of 20 in the
            // view model when one is present.
            txtRadius.Text = "20";
            // If no resource has this key, FindResource throws instead of returning null.
            lstSegments.ItemTemplate = this.FindResource("SegmentItem") as DataTemplate;
            CityOrZip.Focus();
            ShowDefaultMap();
        }

        // Show Default Google Map
        private void ShowDefaultMap()
        {
            // Only the latitude, longitude and country placeholders are filled here. The country
            // name is JavaScript-string-encoded before it is inserted, and any other placeholders
            // keep their template text.
            string streamText = "";
            string lat = "37.37028";
            string lng = "-122.04056";
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ContactTechnicalSupport.Controls.GoogleMap.html"))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    streamText = reader.ReadToEnd();
                }
            }
            // If the template is empty, the browser keeps showing its current page.
            if (!string.IsNullOrEmpty(streamText))
            {
                streamText = streamText.Replace("[latValue]", lat);
                streamText = streamText.Replace("[lngValue]", lng);
                streamText = streamText.Replace("[country]", HttpUtility.JavaScriptStringEncode(CurrentLocation.CountryName));
                Browser.NavigateToString(streamText);
            }
        }

        // Search City Or ZipCode
        private void CityOrZip_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text that is only whitespace disables Search, and that also blocks the Enter
            // shortcut. The view model gets the untrimmed text, and clearing the box leaves the
            // last value in the view model.
            if (!string.IsNullOrEmpty(CityOrZip.Text.Trim()))
            {
                SCLMapVM data = this.DataContext as SCLMapVM;
                if (data != null)
                {
                    data.CityOrZipCode = CityOrZip.Text;
                }
                Search.IsEnabled = true;
            }
            else
            {
                Search.IsEnabled = false;
            }
        }

        private void txtRadius_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only whole numbers update the radius: "15" sets 15, while "" or "1.5" leave the
            // previous value. No range check is made here, so "-5" is stored as -5.
            int tempRadius = 0;
            if (!string.IsNullOrEmpty(txtRadius.Text.Trim()))
            {
                if (int.TryParse(txtRadius.Text.Trim(), out tempRadius))
                {
                    SCLMapVM data = this.DataContext as SCLMapVM;
                    if (data != null)
                    {
                        data.Radius = tempRadius;
                    }
                }
            }
        }

        //Select One ListItem
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set all the elements in the Collection IsExpand false.
            SCLMapVM data = this.DataContext as SCLMapVM;
            // Every item is collapsed first, so at most one service center is expanded afterwards.
            foreach (ServiceCenterItemVM item in data.ServiceCenters)
            {
                item.IsExpand = false;
            }

            ServiceCenterItemVM currentItem = lstServiceCenters.SelectedItem as ServiceCenterItemVM;
            if (currentItem != null)
            {
                if (currentItem.IsExpand)
                {
                    currentItem.IsExpand = false;
                }
                else
                {
                    currentItem.IsExpand = true;
                }
                if (data != null)
                {
                    string stream_text = "";
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ContactTechnicalSupport.Controls.GoogleMap.html"))
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            stream_text = reader.ReadToEnd();
                        }
                    }
                    if (!string.IsNullOrEmpty(stream_text))
                    {
                        // Coordinates are written with a dot decimal point in any culture: a
                        // latitude printed as "48,85" becomes "48.85". Spaces are removed and
                        // quotes are escaped so the value fits into the script text of the
                        // template.
                        stream_text = stream_text.Replace("[latValue]", currentItem.latitude.ToString().Replace(",", ".").Replace(" ", "").Replace("\"", "\\\"").Replace("'", "\\'").Trim(new Char[] { '\n', '\r', ' ' }));
                        stream_text = stream_text.Replace("[lngValue]", currentItem.longitude.ToString().Replace(",", ".").Replace(" ", "").Replace("\"", "\\\"").Replace("'", "\\'").Trim(new Char[] { '\n', '\r', ' ' }));
                        stream_text = stream_text.Replace("[country]", CurrentLocation.CountryName.Replace("\"", "\\\"").Replace("'", "\\'").Trim(new Char[] { '\n', '\r', ' ' }));

                        // Each popup value is HTML-encoded and then JavaScript-encoded, because it
                        // is shown as HTML but sits inside a JavaScript string: "A & B" becomes "A
                        // &amp; B". Distance and address are always listed, and the other lines
                        // only when they are non-empty.
                        StringBuilder popupContent = new StringBuilder();
                        popupContent.Append("<br>" + Distance + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Convert.ToString(currentItem.distance).Replace(",", ".").Replace(" ", "").Trim(new Char[] { '\n', '\r', ' ' })) + " " + txtUnit.Text));
                        popupContent.Append("<br>" + Address + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(currentItem.street1.Trim(new Char[] { '\n', '\r', ' ' }))));
                        if (!string.IsNullOrEmpty(currentItem.phone))
                        {
                            popupContent.Append("<br>" + Telephone + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(currentItem.phone.Trim(new Char[] { '\n', '\r', ' ' }))));
                        }
                        if (!string.IsNullOrEmpty(currentItem.email))
                        {
                            popupContent.Append("<br>" + Email + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(currentItem.email.Trim(new Char[] { '\n', '\r', ' ' }))));
                        }
                        if (!string.IsNullOrEmpty(currentItem.url))
                        {
                            bool isWww = currentItem.url.ToLowerInvariant().StartsWith("www");
                            if (isWww || currentItem.url.ToLowerInvariant().StartsWith("http://") || currentItem.url.ToLowerInvariant().StartsWith("https://"))
                            {
                                // A www address is linked with http:// before it. The quotes around
                                // href are escaped as \" because the anchor tag sits inside the
                                // quoted JavaScript popup string; the address is HTML-encoded and
                                // then JavaScript-encoded like the other values.
                                popupContent.Append("<br>" + Website + "<a href=\\\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode((isWww ? "http://" : "") + currentItem.url.Trim(new Char[] { '\n', '\r', ' ' }))) + "\\\" target=\\\"_blank\\\">" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(currentItem.url
                                    .Trim(new Char[] { '\n', '\r', ' ' }))) + "</a>");
                            }
                            else
                            {
                                // Only web addresses are linked: any other scheme, such as
                                // javascript:, is shown as text.
                                popupContent.Append("<br>" + Website + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(currentItem.url.Trim(new Char[] { '\n', '\r', ' ' }))));
                            }

                        }
                        if (!string.IsNullOrEmpty(currentItem.zipCd))
                        {
                            popupContent.Append("<br>" + Zip + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(currentItem.zipCd.Trim(new Char[] { '\n', '\r', ' ' }))));
                        }
                        if (!string.IsNullOrEmpty(currentItem.whDesc))
                        {
                            popupContent.Append("<br>" + WorkingHour + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(currentItem.whDesc.Trim(new Char[] { '\n', '\r', ' ' }))));
                        }
                        // This closing quote and the opening quote before the name below turn
                        // [ContactInfo] into one quoted JavaScript string: the name in bold, then
                        // the detail lines.
                        popupContent.Append("\"");
                        stream_text = stream_text.Replace("[ContactInfo]", "\"<b>" +
                        HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(currentItem.name.Trim(new Char[] { '\n', '\r', ' ' }))) + "</b>" +
                        popupContent.ToString());
                        Browser.NavigateToString(stream_text);
                    }
                }
            }
        }

        //Load Map when Service Center List is loaded
        private void lstServiceCenters_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every visibility change of the list, whether it is shown or hidden, but only
            // when the list has items. The search handlers hide the list first, so showing new
            // results rebuilds the map.
            if (lstServiceCenters.Items != null && lstServiceCenters.Items.Count > 0)
            {
                // Items that are not ServiceCenterItemVM are skipped.
                List<ServiceCenterItemVM> list = new List<ServiceCenterItemVM>();
                foreach (var item in lstServiceCenters.Items)
                {
                    ServiceCenterItemVM serviceCenterItemVM = item as ServiceCenterItemVM;
                    if (serviceCenterItemVM != null)
                    {
                        list.Add(serviceCenterItemVM);
                    }
                }
                StringBuilder serviceCenterString = new StringBuilder();
                foreach (ServiceCenterItemVM item in list)
                {
                    // Each center becomes one record that starts with the separator [`~``]. Its
                    // fields are separated by [~`~~] in this order: latitude, longitude, phone,
                    // street, name, distance with unit, email, website, zip, working hours.
                    // Optional fields that are null or empty pass through unchanged and become
                    // empty text. Values here are JavaScript-encoded but not HTML-encoded.
                    serviceCenterString.Append("[`~``]" +
                        HttpUtility.JavaScriptStringEncode(Convert.ToString(item.latitude).Replace(",", ".").Replace(" ", "").Trim(new Char[] { '\n', '\t', '\r', ' ' })) + "[~`~~]" +
                        HttpUtility.JavaScriptStringEncode(Convert.ToString(item.longitude).Replace(",", ".").Replace(" ", "").Trim(new Char[] { '\n', '\t', '\r', ' ' })) + "[~`~~]" +
                        (string.IsNullOrEmpty(item.phone) ? item.phone : HttpUtility.JavaScriptStringEncode(item.phone.Trim(new Char[] { '\n', '\t', '\r', ' ' }))) + "[~`~~]" +
                        HttpUtility.JavaScriptStringEncode(item.street1.Trim(new Char[] { '\n', '\t', '\r', ' ' })) + "[~`~~]" +
                        HttpUtility.JavaScriptStringEncode(item.name.Trim(new Char[] { '\n', '\t', '\r', ' ' })) + "[~`~~]" +
                        HttpUtility.JavaScriptStringEncode(Convert.ToString(item.distance).Replace(",", ".").Replace(" ", "").Trim(new Char[] { '\n', '\t', '\r', ' ' })) + " " + txtUnit.Text + "[~`~~]" +
                        (string.IsNullOrEmpty(item.email) ? item.email : HttpUtility.JavaScriptStringEncode(item.email.Trim(new Char[] { '\n', '\t', '\r', ' ' }))) + "[~`~~]" +
                        (string.IsNullOrEmpty(item.url) ? item.url : HttpUtility.JavaScriptStringEncode(item.url.Trim(new Char[] { '\n', '\t', '\r', ' ' }))) + "[~`~~]" +
                        (string.IsNullOrEmpty(item.zipCd) ? item.zipCd : HttpUtility.JavaScriptStringEncode(item.zipCd.Trim(new Char[] { '\n', '\t', '\r', ' ' }))) + "[~`~~]" +
                        (string.IsNullOrEmpty(item.whDesc) ? item.whDesc : HttpUtility.JavaScriptStringEncode(item.whDesc.Trim(new Char[] { '\n', '\t', '\r', ' ' }))));
                }

                SCLMapVM data = this.DataContext as SCLMapVM;
                if (data != null)
                {
                    string streamText = "";
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ContactTechnicalSupport.Controls.GoogleMap.html"))
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            streamText = reader.ReadToEnd();
                        }
                    }
                    if (!string.IsNullOrEmpty(streamText))
                    {
                        // The map opens at the view model's initial coordinates, with the same
                        // dot-decimal and quote handling as for a single center.
                        streamText = streamText.Replace("[latValue]", data.InitialLat.ToString().Replace(",", ".").Replace(" ", "").Replace("\"", "\\\"").Replace("'", "\\'"));
                        streamText = streamText.Replace("[lngValue]", data.InitialLng.ToString().Replace(",", ".").Replace(" ", "").Replace("\"", "\\\"").Replace("'", "\\'"));
                        streamText = streamText.Replace("[country]", CurrentLocation.CountryName.Replace("\"", "\\\"").Replace("'", "\\'"));
                        // Substring(6) drops the leading six-character record separator. Two
                        // centers A and B give "A…[`~``]B…", with a separator only between
                        // records.
                        streamText = streamText.Replace("[ServiceCenters]", serviceCenterString.ToString().Substring(6));
                        // Labels are wrapped in double quotes so they are inserted as JavaScript
                        // string literals.
                        streamText = streamText.Replace("[Telephone]", "\"" + Telephone + "\"");
                        streamText = streamText.Replace("[Address]", "\"" + Address + "\"");
                        streamText = streamText.Replace("[Distance]", "\"" + Distance + "\"");
                        streamText = streamText.Replace("[Email]", "\"" + Email + "\"");
                        streamText = streamText.Replace("[Website]", "\"" + Website + "\"");
                        streamText = streamText.Replace("[WorkingHour]", "\"" + WorkingHour + "\"");
                        streamText = streamText.Replace("[Zip]", "\"" + Zip + "\"");

                        Browser.NavigateToString(streamText);
                    }
                }
                // After each reload the list is scrolled back to the first result.
                lstServiceCenters.ScrollIntoView(lstServiceCenters.Items[0]);
            }
        }

        //Click Search Button
        void Search_Click(object sender, RoutedEventArgs e)
        {
            // Only the count and list are hidden here; this handler does not start the search.
            // Hiding the list prepares the map reload for when the results return.
            SCLMapVM data = this.DataContext as SCLMapVM;
            if (data != null)
            {
                data.IsServiceCenterCountShow = false;
                data.IsServiceCenterListShow = false;
            }
        }

        private void ErrorBlock_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the error block becomes visible while results are still listed, the map returns
            // to its default view. e.NewValue is a boxed bool whose text is "True" or "False", so
            // it is lowercased before the comparison.
            if (lstServiceCenters.Items.Count != 0)
            {
                if (e.NewValue.ToString().ToLower().Equals("true"))
                {
                    ShowDefaultMap();
                }
            }
        }
        # endregion Event and Method
    }
}
