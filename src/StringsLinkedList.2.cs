using System;

namespace Cyritra.PDFCreator
{
    /// <summary>
    /// Description of StringsLinkList.
    /// </summary>
    public class StringsLinkedList
    {
        public string theString;
        public Decimal theEnumVal;
        public StringsLinkedList next;
        public StringsLinkedList()
        {
        }
        public override string ToString()
        { return theString; }

        /// <summary>
        /// Parses text like "/1 Name/2.5 Other" into nodes of number and trimmed name. The returned
        /// list always ends with an empty node, so callers stop at a node whose next is null. Text
        /// with no '/' yields a single empty node, and empty text yields null.
        /// </summary>
        static public StringsLinkedList ParseEnumsStringIntoStringsLinkedList(string originalEnumsString)
        {
            if (originalEnumsString.Length == 0) return null;
            int i = 0; string thisEnumString_; string thisEnumVal;
            char ch;
            StringsLinkedList theLinkedList = new StringsLinkedList();
            var thisEnumsList = theLinkedList;
            while (i < originalEnumsString.Length)
            {
                ch = originalEnumsString[i];
                if (ch == '/')
                {
                    ch = originalEnumsString[++i];
                    thisEnumString_ = "";
                    thisEnumVal = "";
                    // Digits and dots directly after the '/' form the value. A '/' with no digits
                    // gives an empty value, which Convert.ToDecimal rejects.
                    while (i < originalEnumsString.Length && (ch == '.' || Char.IsDigit(ch)))
                    {
                        thisEnumVal += ch.ToString();
                        ch = originalEnumsString[++i];
                    }
                    while (i < originalEnumsString.Length)
                    {
                        ch = originalEnumsString[i++];

                        // Stepping back leaves i on the next '/', so the outer loop starts the
                        // next item there.
                        if (ch == '/') { i--; break; }
                        thisEnumString_ += ch.ToString();

                    }
                    thisEnumsList.theString = thisEnumString_.Trim();
                    thisEnumsList.theEnumVal = Convert.ToDecimal(thisEnumVal);
                    thisEnumsList.next = new StringsLinkedList();
                    thisEnumsList = thisEnumsList.next;
                }
                else
                    ch = originalEnumsString[++i];

            }
            return theLinkedList;

        }

    } //class StringsLinkedList
}//of namespace
