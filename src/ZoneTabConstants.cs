/*
 * Supplies the fixed XML element and attribute names and the "false" value as read-only static
 * string properties, next to a tab limit that is a writable static field, so any change to it
 * affects every caller in the process.
 */
namespace EasyTabParts
{
    ///<summary>
    ///List of all used constant strings, including xml element
    ///names, attributes, values. 
    ///</summary>
    public class ZoneTabConstants
    {
        // maximum tab number
        public static int MaxTabs = 6;


        public static string XmlElementNameTabs
        {
            get { return "tabs"; }
        }

        public static string XmlElementNameTab
        {
            get { return "tab"; }
        }

        public static string XmlAttributeNameName
        {
            get { return "name"; }
        }

        public static string XmlElementNameWebPart
        {
            get { return "webPart"; }
        }

        public static string XmlAttributeTitleName
        {
            get { return "title"; }
        }

        public static string XmlAttributeVisibleName
        {
            get { return "visible"; }
        }

        /// <summary>
        /// The value is lowercase, so an ordinal comparison against it will not match "False" or
        /// "FALSE".
        /// </summary>
        public static string XmlAttributeVisibleValueFalse
        {
            get { return "false"; }
        }


    }
}
