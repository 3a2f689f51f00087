/*
 * Supplies the application categories as a new dictionary from numeric codes to display strings
 * read from the resources. Each call builds its own copy, so a caller that changes the result does
 * not affect any other caller.
 */
using System.Collections.Generic;

namespace Garvanex.Infrastructure
{
    static class Applications
    {
        public static Dictionary<int, string> GetApplications()
        {
            // Keys run from 1 to 8 with no 0, so an indexer lookup of 0 or of any code above 8
            // throws KeyNotFoundException. A repeated key in this initializer would throw
            // ArgumentException on every call.
            return new Dictionary<int, string>()
            {   
                { 1, Wizards.Properties.Resources.Globals_Applications_Education},
                { 2, Wizards.Properties.Resources.Globals_Applications_Healthcare},
                { 3, Wizards.Properties.Resources.Globals_Applications_Retail},
                { 4, Wizards.Properties.Resources.Globals_Applications_Financial},
                { 5, Wizards.Properties.Resources.Globals_Applications_Government},
                { 6, Wizards.Properties.Resources.Globals_Applications_Transportation},
                { 7, Wizards.Properties.Resources.Globals_Applications_Corporate},
                { 8, Wizards.Properties.Resources.Globals_Applications_Residental_Other},
            };
        }


    }
}
