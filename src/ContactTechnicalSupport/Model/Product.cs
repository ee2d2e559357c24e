/*
 * Reads this computer's product name, serial number and SKU from the first
 * Win32_ComputerSystemProduct instance in WMI, trimmed. Each failure, and the case where WMI
 * returns no instance, gives "". The serial number instead comes from the registration when a
 * device was selected there.
 */
using IXVEVO.SupportAssistant.Engine.Contact;
using System;
using System.Management;

namespace ContactTechnicalSupport.Model
{
    /// <summary>
    /// The computer's product details, read from WMI; "" where unavailable.
    /// </summary>
    public static class Product
    {
        public static string GetProductFullName()
        {
            return ReadComputerSystemProduct("Name");
        }

        /// <summary>
        /// The device selected in the registration, else this computer's.
        /// </summary>
        public static string GetSerialNumber()
        {
            if (!string.IsNullOrEmpty(RegistrationInfo.Instance.SelectDeviceSN))
            {
                return RegistrationInfo.Instance.SelectDeviceSN;
            }
            return ReadComputerSystemProduct("IdentifyingNumber");
        }

        public static string GetProductNumber()
        {
            return ReadComputerSystemProduct("SKUNumber");
        }

        private static string ReadComputerSystemProduct(string property)
        {
            try
            {
                // The property name goes straight into the WQL text; the callers here pass only
                // fixed names.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM Win32_ComputerSystemProduct"))
                {
                    // Returns on the first instance, so any further instances are ignored.
                    foreach (ManagementBaseObject item in searcher.Get())
                    {
                        // Convert.ToString turns a null property value into "" instead of
                        // throwing.
                        return Convert.ToString(item[property]).Trim();
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when no instance came back, or after any exception, because the catch above
            // swallows it.
            return "";
        }
    }
}
