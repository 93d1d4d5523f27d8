using System;

namespace Cyritra.PDFCreator
{
    /// <summary>
    /// Encapsulates a value in a string with its corresponding enum value, this linked list is used with the Option Enums
    /// </summary>
    public class StringsLinkedList
    {
        /// <summary>
        /// the displayed string to the user
        /// </summary>
        public string theString;
        
        /// <summary>
        /// the corresponding number value of the enum
        /// </summary>
        public decimal theEnumVal;
        
        /// <summary>
        /// the next linked list item
        /// </summary>
        public StringsLinkedList next;
        /// <summary>
        /// creates a new instance of the linked list
        /// </summary>
        public StringsLinkedList()
        {
        }

        /// <summary>
        /// returns the string value of the current linked list object
        /// </summary>
        /// <returns>string value of the current object</returns>
        public override String ToString()
        {
            return theString;
        }

        /// <summary>
        /// parses a String to create a linked list of StringsLinkedList objects.
        /// </summary>
        /// <param name="originalEnumsString">the string to parse</param>
        public static StringsLinkedList ParseEnumsStringIntoStringsLinkedList(String originalEnumsString)
        {

            int i = 0;
            String displayedString;
            Char theChar;

            StringsLinkedList theReturnStringLinkedList = null, tempLinkList = null;

            String nextEnumString;

            // An empty string gives null rather than a list; a null string throws on Length.
            if (originalEnumsString.Length == 0)
            {
                return null;
            }

            // The head node is created before parsing. A new empty node is appended after every
            // entry, so the list always ends with a node whose theString is null and theEnumVal is
            // 0.
            tempLinkList = new StringsLinkedList();

            theReturnStringLinkedList = tempLinkList;
            // Each entry is '/', then a value of digits and '.', then display text up to the next
            // '/' or the end. For example "/1 Low/2 High" gives ("Low",1), ("High",2) and then the
            // empty tail node.
            while (i < originalEnumsString.Length)
            {

                theChar = originalEnumsString[i];
                if (theChar == '/')
                {
                    /*found start of new enum string */
                    theChar = originalEnumsString[++i];
                    displayedString = "";
                    nextEnumString = "";
                    /*read enum value*/
                    while (i < originalEnumsString.Length && (theChar == '.' || Char.IsDigit(theChar)))
                    {
                        nextEnumString += theChar.ToString();
                        if (++i < originalEnumsString.Length)
                            theChar = originalEnumsString[i];
                    }
                    /*now read displayed string*/
                    while (i < originalEnumsString.Length)
                    {
                        theChar = originalEnumsString[i++];
                        if (theChar == '/')
                        {
                            /*found end of enum string
                             decrement index and return current string*/
                            i--;
                            break;
                        }
                        displayedString += theChar.ToString();
                    }
                    tempLinkList.theString = displayedString.Trim();
                    // The value always has a '.' decimal point, whatever the current culture. An
                    // entry with no digits throws FormatException.
                    tempLinkList.theEnumVal = Convert.ToDecimal(nextEnumString, System.Globalization.CultureInfo.InvariantCulture);

                    tempLinkList.next = new StringsLinkedList();
                    tempLinkList = tempLinkList.next;

                }
                else
                {
                    ++i;
                }

            }

            return theReturnStringLinkedList;

        }
    }
}
