/*
 * Builds lookup data for countries and regions from resource strings. GetCountries fills a
 * Countries list with one Country record per row, each holding a numeric id, a display name and a
 * region code. GetRegions maps those region codes to display names. The two methods share no state
 * and are linked only by the region numbers: a Country's Region becomes text by using it as a key
 * into the dictionary that GetRegions returns. Each call builds new collections and reads the
 * resource strings again, so callers can sort, filter or trim a result without affecting anyone
 * else.
 */
using System.Collections.Generic;

namespace Garvanex.Infrastructure
{
    /// <summary>
    /// Internal class for storing country information.
    /// </summary>
    internal class Country
    {
        /// <summary>
        /// Numeric identifier assigned in GetCountries. The rows run from 1 to 238 in order with no
        /// gaps, and 1 is the Unknown entry. Nothing here checks for repeats, and a List accepts
        /// duplicate ids without complaint, unlike the dictionaries in this file. So a new row
        /// needs an id that is not already used, and the next free value after the current table is
        /// 239.
        /// </summary>
        public int Id;
        /// <summary>
        /// Display name copied from a resources property at the moment GetCountries runs. A list
        /// that is built once and kept keeps this text, even if a later read of the same property
        /// would give different text. Code that sorts or searches countries by this field therefore
        /// works on whatever strings the resources returned at that time, not on the resource key
        /// names.
        /// </summary>
        public string Name;
        /// <summary>
        /// Region code used as a key into the dictionary from GetRegions, so it must be one of 0 to
        /// 8. For example, Canada is added with region 7, and GetRegions()[7] gives the North
        /// America resource string. Only the Unknown row (Id 1) uses 0, which GetRegions maps to
        /// its None string. A code outside 0 to 8 would make a plain indexer lookup into that
        /// dictionary throw KeyNotFoundException. A new region code therefore needs a matching
        /// entry in GetRegions as well.
        /// </summary>
        public int Region;
    }
    /// <summary>
    /// Internal list class for storing country information.
    /// </summary>
    internal class Countries : List<Country>
    {
        /// <summary>
        /// Three-argument overload that lets the collection initializer in GetCountries write each
        /// row as { id, name, region }. C# turns every such braced row into a call to an accessible
        /// Add method whose parameters match. Removing this method or changing its parameter order
        /// would break every row at compile time, or silently swap id and region if only those two
        /// ints were swapped. The object initializer below sets the fields in a different order,
        /// which makes no difference because the fields do not depend on each other.
        /// </summary>
        public void Add(int id, string name, int region)
        {
            // Resolves to the inherited one-argument List<Country>.Add, because the single
            // argument is a Country rather than three values. So this does not call itself
            // recursively. Each call appends one new Country at the end, which keeps the list in
            // the same order as the initializer rows. For example, the row { 3, Albania resource,
            // 5 } appends a Country with Id 3, that resource's text as Name, and Region 5.
            this.Add(new Country() { Name = name, Id = id, Region = region });
        }

        /// <summary>
        /// Function to get the list of countries.
        /// </summary>
        /// <returns>The list of countries.</returns>
        public static List<Country> GetCountries()
        {
            // Declared as Countries rather than List<Country> so that the initializer can reach
            // the three-argument Add. The rows are appended from top to bottom, which gives 238
            // entries in ascending Id order. Region codes follow the key in the comment below and
            // must match the keys of GetRegions. Because Region is a plain int, the compiler
            // cannot catch a code that has no region. A wrong code only shows up when something
            // looks it up in the GetRegions dictionary.
            Countries countries = new Countries()
            {
                /* Region Key: Unknown = 0, Africa = 1, Asia = 2, Australia & Oceania = 3, Central America & Caribbean = 4, 
                    Europe = 5, Middle East = 6, North America = 7, South America = 8 */
                { 1, Wizards.Properties.Resources.Globals_Countries_Unknown, 0 },
                { 2, Wizards.Properties.Resources.Globals_Countries_Afghanistan, 2 },
                { 3, Wizards.Properties.Resources.Globals_Countries_Albania, 5 },
                { 4, Wizards.Properties.Resources.Globals_Countries_Algeria, 1 },
                { 5, Wizards.Properties.Resources.Globals_Countries_American_Samoa, 3 },
                { 6, Wizards.Properties.Resources.Globals_Countries_Andorra, 5 },
                { 7, Wizards.Properties.Resources.Globals_Countries_Angola, 1 },
                { 8, Wizards.Properties.Resources.Globals_Countries_Anguilla, 4 },
                { 9, Wizards.Properties.Resources.Globals_Countries_Antigua_and_Barbuda, 4 },
                { 10, Wizards.Properties.Resources.Globals_Countries_Argentina, 8},
                { 11, Wizards.Properties.Resources.Globals_Countries_Armenia, 5 },
                { 12, Wizards.Properties.Resources.Globals_Countries_Aruba, 4 },
                { 13, Wizards.Properties.Resources.Globals_Countries_Australia, 3 },
                { 14, Wizards.Properties.Resources.Globals_Countries_Austria, 5 },
                { 15, Wizards.Properties.Resources.Globals_Countries_Azerbaijan, 5 },
                { 16, Wizards.Properties.Resources.Globals_Countries_Bahamas, 4 },
                { 17, Wizards.Properties.Resources.Globals_Countries_Bahrain, 6 },
                { 18, Wizards.Properties.Resources.Globals_Countries_Bangladesh, 2 },
                { 19, Wizards.Properties.Resources.Globals_Countries_Barbados, 4 },
                { 20, Wizards.Properties.Resources.Globals_Countries_Belarus, 5 },
                { 21, Wizards.Properties.Resources.Globals_Countries_Belgium, 5 },
                { 22, Wizards.Properties.Resources.Globals_Countries_Belize, 7 },
                { 23, Wizards.Properties.Resources.Globals_Countries_Benin, 1 },
                { 24, Wizards.Properties.Resources.Globals_Countries_Bermuda, 4 },
                { 25, Wizards.Properties.Resources.Globals_Countries_Bhutan, 2 },
                { 26, Wizards.Properties.Resources.Globals_Countries_Bolivia, 8 },
                { 27, Wizards.Properties.Resources.Globals_Countries_Bonaire, 4 },
                { 28, Wizards.Properties.Resources.Globals_Countries_Bosnia_Herzegovina, 5 },
                { 29, Wizards.Properties.Resources.Globals_Countries_Botswana, 1 },
                { 30, Wizards.Properties.Resources.Globals_Countries_Bouvet_Island, 1 },
                { 31, Wizards.Properties.Resources.Globals_Countries_Brazil, 8 },
                { 32, Wizards.Properties.Resources.Globals_Countries_Brunei, 2 },
                { 33, Wizards.Properties.Resources.Globals_Countries_Bulgaria, 5 },
                { 34, Wizards.Properties.Resources.Globals_Countries_Burkina_Faso, 1 },
                { 35, Wizards.Properties.Resources.Globals_Countries_Burundi, 1 },
                { 36, Wizards.Properties.Resources.Globals_Countries_Cambodia, 2 },
                { 37, Wizards.Properties.Resources.Globals_Countries_Cameroon, 1 },
                { 38, Wizards.Properties.Resources.Globals_Countries_Canada, 7 },
                { 39, Wizards.Properties.Resources.Globals_Countries_Cape_Verde, 1 },
                { 40, Wizards.Properties.Resources.Globals_Countries_Cayman_Islands, 4 },
                { 41, Wizards.Properties.Resources.Globals_Countries_Central_African_Republic, 1 },
                { 42, Wizards.Properties.Resources.Globals_Countries_Chad, 1 },
                { 43, Wizards.Properties.Resources.Globals_Countries_Chile, 8 },
                { 44, Wizards.Properties.Resources.Globals_Countries_China, 2 },
                { 45, Wizards.Properties.Resources.Globals_Countries_Christmas_Island, 3 },
                { 46, Wizards.Properties.Resources.Globals_Countries_Cocos__Keeling__Islands, 3 },
                { 47, Wizards.Properties.Resources.Globals_Countries_Colombia, 8 },
                { 48, Wizards.Properties.Resources.Globals_Countries_Comoros, 1 },
                { 49, Wizards.Properties.Resources.Globals_Countries_Congo__Democratic_Republic_of_the__Zaire, 1 },
                { 50, Wizards.Properties.Resources.Globals_Countries_Congo__Republic_of, 1 },
                { 51, Wizards.Properties.Resources.Globals_Countries_Cook_Islands, 3 },
                { 52, Wizards.Properties.Resources.Globals_Countries_Costa_Rica, 7 },
                { 53, Wizards.Properties.Resources.Globals_Countries_Croatia, 5 },
                { 54, Wizards.Properties.Resources.Globals_Countries_Cuba, 4 },
                { 55, Wizards.Properties.Resources.Globals_Countries_Curacao, 4 },
                { 56, Wizards.Properties.Resources.Globals_Countries_Cyprus, 5 },
                { 57, Wizards.Properties.Resources.Globals_Countries_Czech_Republic, 5 },
                { 58, Wizards.Properties.Resources.Globals_Countries_Denmark, 5 },
                { 59, Wizards.Properties.Resources.Globals_Countries_Djibouti, 1 },
                { 60, Wizards.Properties.Resources.Globals_Countries_Dominica, 4 },
                { 61, Wizards.Properties.Resources.Globals_Countries_Dominican_Republic, 4 },
                { 62, Wizards.Properties.Resources.Globals_Countries_Ecuador, 8 },
                { 63, Wizards.Properties.Resources.Globals_Countries_Egypt, 1 },
                { 64, Wizards.Properties.Resources.Globals_Countries_El_Salvador, 7 },
                { 65, Wizards.Properties.Resources.Globals_Countries_Equatorial_Guinea, 1 },
                { 66, Wizards.Properties.Resources.Globals_Countries_Eritrea, 1 },
                { 67, Wizards.Properties.Resources.Globals_Countries_Estonia, 5 },
                { 68, Wizards.Properties.Resources.Globals_Countries_Ethiopia, 1 },
                { 69, Wizards.Properties.Resources.Globals_Countries_Falkland_Islands, 8 },
                { 70, Wizards.Properties.Resources.Globals_Countries_Faroe_Islands, 5 },
                { 71, Wizards.Properties.Resources.Globals_Countries_Fiji, 3 },
                { 72, Wizards.Properties.Resources.Globals_Countries_Finland, 5 },
                { 73, Wizards.Properties.Resources.Globals_Countries_France, 5 },
                { 74, Wizards.Properties.Resources.Globals_Countries_French_Guiana, 8 },
                { 75, Wizards.Properties.Resources.Globals_Countries_Gabon, 1 },
                { 76, Wizards.Properties.Resources.Globals_Countries_Gambia, 1 },
                { 77, Wizards.Properties.Resources.Globals_Countries_Georgia, 5 },
                { 78, Wizards.Properties.Resources.Globals_Countries_Germany, 5 },
                { 79, Wizards.Properties.Resources.Globals_Countries_Ghana, 1 },
                { 80, Wizards.Properties.Resources.Globals_Countries_Gibraltar, 5 },
                { 81, Wizards.Properties.Resources.Globals_Countries_Greece, 5 },
                { 82, Wizards.Properties.Resources.Globals_Countries_Greenland, 5 },
                { 83, Wizards.Properties.Resources.Globals_Countries_Grenada, 4 },
                { 84, Wizards.Properties.Resources.Globals_Countries_Guadeloupe__French, 4 },
                { 85, Wizards.Properties.Resources.Globals_Countries_Guam__USA, 3 },
                { 86, Wizards.Properties.Resources.Globals_Countries_Guatemala, 7 },
                { 87, Wizards.Properties.Resources.Globals_Countries_Guinea, 1 },
                { 88, Wizards.Properties.Resources.Globals_Countries_Guinea_Bissau, 1 },
                { 89, Wizards.Properties.Resources.Globals_Countries_Guyana, 8 },
                { 90, Wizards.Properties.Resources.Globals_Countries_Haiti, 4 },
                { 91, Wizards.Properties.Resources.Globals_Countries_Holy_See, 5 },
                { 92, Wizards.Properties.Resources.Globals_Countries_Honduras, 7 },
                { 93, Wizards.Properties.Resources.Globals_Countries_Hong_Kong, 2 },
                { 94, Wizards.Properties.Resources.Globals_Countries_Hungary, 5 },
                { 95, Wizards.Properties.Resources.Globals_Countries_Iceland, 5 },
                { 96, Wizards.Properties.Resources.Globals_Countries_India, 2 },
                { 97, Wizards.Properties.Resources.Globals_Countries_Indonesia, 2 },
                { 98, Wizards.Properties.Resources.Globals_Countries_Iran, 6 },
                { 99, Wizards.Properties.Resources.Globals_Countries_Iraq, 6 },
                { 100, Wizards.Properties.Resources.Globals_Countries_Ireland, 5 },
                { 101, Wizards.Properties.Resources.Globals_Countries_Israel, 6 },
                { 102, Wizards.Properties.Resources.Globals_Countries_Italy, 5 },
                { 103, Wizards.Properties.Resources.Globals_Countries_Ivory_Coast__CoteDIvoire, 1 },
                { 104, Wizards.Properties.Resources.Globals_Countries_Jamaica, 4 },
                { 105, Wizards.Properties.Resources.Globals_Countries_Japan, 2 },
                { 106, Wizards.Properties.Resources.Globals_Countries_Jordan, 6 },
                { 107, Wizards.Properties.Resources.Globals_Countries_Kazakhstan, 2 },
                { 108, Wizards.Properties.Resources.Globals_Countries_Kenya, 1 },
                { 109, Wizards.Properties.Resources.Globals_Countries_Kiribati, 3 },
                { 110, Wizards.Properties.Resources.Globals_Countries_Kosovo, 5 },
                { 111, Wizards.Properties.Resources.Globals_Countries_Kuwait, 6 },
                { 112, Wizards.Properties.Resources.Globals_Countries_Kyrgyzstan, 2 },
                { 113, Wizards.Properties.Resources.Globals_Countries_Laos, 2 },
                { 114, Wizards.Properties.Resources.Globals_Countries_Latvia, 5 },
                { 115, Wizards.Properties.Resources.Globals_Countries_Lebanon, 6 },
                { 116, Wizards.Properties.Resources.Globals_Countries_Lesotho, 1 },
                { 117, Wizards.Properties.Resources.Globals_Countries_Liberia, 1 },
                { 118, Wizards.Properties.Resources.Globals_Countries_Libya, 1 },
                { 119, Wizards.Properties.Resources.Globals_Countries_Liechtenstein, 5 },
                { 120, Wizards.Properties.Resources.Globals_Countries_Lithuania, 5 },
                { 121, Wizards.Properties.Resources.Globals_Countries_Luxembourg, 5 },
                { 122, Wizards.Properties.Resources.Globals_Countries_Macau, 2 },
                { 123, Wizards.Properties.Resources.Globals_Countries_Macedonia, 5 },
                { 124, Wizards.Properties.Resources.Globals_Countries_Madagascar, 1 },
                { 125, Wizards.Properties.Resources.Globals_Countries_Malawi, 1 },
                { 126, Wizards.Properties.Resources.Globals_Countries_Malaysia, 2 },
                { 127, Wizards.Properties.Resources.Globals_Countries_Maldives, 2 },
                { 128, Wizards.Properties.Resources.Globals_Countries_Mali, 1 },
                { 129, Wizards.Properties.Resources.Globals_Countries_Malta, 5 },
                { 130, Wizards.Properties.Resources.Globals_Countries_Marshall_Islands, 3 },
                { 131, Wizards.Properties.Resources.Globals_Countries_Martinique__French, 4 },
                { 132, Wizards.Properties.Resources.Globals_Countries_Mauritania, 1 },
                { 133, Wizards.Properties.Resources.Globals_Countries_Mauritius, 1 },
                { 134, Wizards.Properties.Resources.Globals_Countries_Mayotte, 1 },
                { 135, Wizards.Properties.Resources.Globals_Countries_Mexico, 7 },
                { 136, Wizards.Properties.Resources.Globals_Countries_Micronesia, 3 },
                { 137, Wizards.Properties.Resources.Globals_Countries_Moldova, 5 },
                { 138, Wizards.Properties.Resources.Globals_Countries_Monaco, 5 },
                { 139, Wizards.Properties.Resources.Globals_Countries_Mongolia, 2 },
                { 140, Wizards.Properties.Resources.Globals_Countries_Montenegro, 5 },
                { 141, Wizards.Properties.Resources.Globals_Countries_Montserrat, 4 },
                { 142, Wizards.Properties.Resources.Globals_Countries_Morocco, 1 },
                { 143, Wizards.Properties.Resources.Globals_Countries_Mozambique, 1 },
                { 144, Wizards.Properties.Resources.Globals_Countries_Myanmar, 2 },
                { 145, Wizards.Properties.Resources.Globals_Countries_Namibia, 1 },
                { 146, Wizards.Properties.Resources.Globals_Countries_Nauru, 3 },
                { 147, Wizards.Properties.Resources.Globals_Countries_Nepal, 2 },
                { 148, Wizards.Properties.Resources.Globals_Countries_Netherlands, 5 },
                { 149, Wizards.Properties.Resources.Globals_Countries_Netherlands_Antilles, 4 },
                { 150, Wizards.Properties.Resources.Globals_Countries_New_Caledonia__French, 3 },
                { 151, Wizards.Properties.Resources.Globals_Countries_New_Zealand, 3 },
                { 152, Wizards.Properties.Resources.Globals_Countries_Nicaragua, 7 },
                { 153, Wizards.Properties.Resources.Globals_Countries_Niger, 1 },
                { 154, Wizards.Properties.Resources.Globals_Countries_Nigeria, 1 },
                { 155, Wizards.Properties.Resources.Globals_Countries_Niue, 3 },
                { 156, Wizards.Properties.Resources.Globals_Countries_Norfolk_Island, 3 },
                { 157, Wizards.Properties.Resources.Globals_Countries_North_Korea, 2 },
                { 158, Wizards.Properties.Resources.Globals_Countries_Northern_Mariana_Islands, 3 },
                { 159, Wizards.Properties.Resources.Globals_Countries_Norway, 5 },
                { 160, Wizards.Properties.Resources.Globals_Countries_Oman, 6 },
                { 161, Wizards.Properties.Resources.Globals_Countries_Pakistan, 2 },
                { 162, Wizards.Properties.Resources.Globals_Countries_Palau, 3 },
                { 163, Wizards.Properties.Resources.Globals_Countries_Panama, 7 },
                { 164, Wizards.Properties.Resources.Globals_Countries_Papua_New_Guinea, 3 },
                { 165, Wizards.Properties.Resources.Globals_Countries_Paraguay, 8 },
                { 166, Wizards.Properties.Resources.Globals_Countries_Peru, 8 },
                { 167, Wizards.Properties.Resources.Globals_Countries_Philippines, 2 },
                { 168, Wizards.Properties.Resources.Globals_Countries_Pitcairn_Island, 3 },
                { 169, Wizards.Properties.Resources.Globals_Countries_Poland, 5 },
                { 170, Wizards.Properties.Resources.Globals_Countries_Polynesia__French, 3 },
                { 171, Wizards.Properties.Resources.Globals_Countries_Portugal, 5 },
                { 172, Wizards.Properties.Resources.Globals_Countries_Puerto_Rico, 4 },
                { 173, Wizards.Properties.Resources.Globals_Countries_Qatar, 6 },
                { 174, Wizards.Properties.Resources.Globals_Countries_Reunion, 1 },
                { 175, Wizards.Properties.Resources.Globals_Countries_Romania, 5 },
                { 176, Wizards.Properties.Resources.Globals_Countries_Russia, 5 },
                { 177, Wizards.Properties.Resources.Globals_Countries_Rwanda, 1 },
                { 178, Wizards.Properties.Resources.Globals_Countries_Saint_Helena, 1 },
                { 179, Wizards.Properties.Resources.Globals_Countries_Saint_Kitts_and_Nevis, 4 },
                { 180, Wizards.Properties.Resources.Globals_Countries_Saint_Lucia, 4 },
                { 181, Wizards.Properties.Resources.Globals_Countries_Saint_Pierre_and_Miquelon, 7 },
                { 182, Wizards.Properties.Resources.Globals_Countries_Saint_Vincent_and_Grenadines, 4 },
                { 183, Wizards.Properties.Resources.Globals_Countries_Samoa, 3 },
                { 184, Wizards.Properties.Resources.Globals_Countries_San_Marino, 5 },
                { 185, Wizards.Properties.Resources.Globals_Countries_Sao_Tome_and_Principe, 1 },
                { 186, Wizards.Properties.Resources.Globals_Countries_Saudi_Arabia, 6 },
                { 187, Wizards.Properties.Resources.Globals_Countries_Senegal, 1 },
                { 188, Wizards.Properties.Resources.Globals_Countries_Serbia, 5 },
                { 189, Wizards.Properties.Resources.Globals_Countries_Seychelles, 1 },
                { 190, Wizards.Properties.Resources.Globals_Countries_Sierra_Leone, 1 },
                { 191, Wizards.Properties.Resources.Globals_Countries_Singapore, 2 },
                { 192, Wizards.Properties.Resources.Globals_Countries_Sint_Maarten, 4 },
                { 193, Wizards.Properties.Resources.Globals_Countries_Slovakia, 5 },
                { 194, Wizards.Properties.Resources.Globals_Countries_Slovenia, 5 },
                { 195, Wizards.Properties.Resources.Globals_Countries_Solomon_Islands, 3 },
                { 196, Wizards.Properties.Resources.Globals_Countries_Somalia, 1 },
                { 197, Wizards.Properties.Resources.Globals_Countries_South_Africa, 1 },
                { 198, Wizards.Properties.Resources.Globals_Countries_South_Georgia_and_South_Sandwich_Islands, 8 },
                { 199, Wizards.Properties.Resources.Globals_Countries_South_Korea, 2 },
                { 200, Wizards.Properties.Resources.Globals_Countries_South_Sudan, 1 },
                { 201, Wizards.Properties.Resources.Globals_Countries_Spain, 5 },
                { 202, Wizards.Properties.Resources.Globals_Countries_Sri_Lanka, 2 },
                { 203, Wizards.Properties.Resources.Globals_Countries_Sudan, 1 },
                { 204, Wizards.Properties.Resources.Globals_Countries_Suriname, 8 },
                { 205, Wizards.Properties.Resources.Globals_Countries_Svalbard_and_Jan_Mayen_Islands, 5 },
                { 206, Wizards.Properties.Resources.Globals_Countries_Swaziland, 1 },
                { 207, Wizards.Properties.Resources.Globals_Countries_Sweden, 5 },
                { 208, Wizards.Properties.Resources.Globals_Countries_Switzerland, 5 },
                { 209, Wizards.Properties.Resources.Globals_Countries_Syria, 6 },
                { 210, Wizards.Properties.Resources.Globals_Countries_Taiwan, 2 },
                { 211, Wizards.Properties.Resources.Globals_Countries_Tajikistan, 2 },
                { 212, Wizards.Properties.Resources.Globals_Countries_Tanzania, 1 },
                { 213, Wizards.Properties.Resources.Globals_Countries_Thailand, 2 },
                { 214, Wizards.Properties.Resources.Globals_Countries_Timor_Leste__East_Timor, 3 },
                { 215, Wizards.Properties.Resources.Globals_Countries_Togo, 1 },
                { 216, Wizards.Properties.Resources.Globals_Countries_Tokelau, 3 },
                { 217, Wizards.Properties.Resources.Globals_Countries_Tonga, 3 },
                { 218, Wizards.Properties.Resources.Globals_Countries_Trinidad_and_Tobago, 4 },
                { 219, Wizards.Properties.Resources.Globals_Countries_Tunisia, 1 },
                { 220, Wizards.Properties.Resources.Globals_Countries_Turkey, 6 },
                { 221, Wizards.Properties.Resources.Globals_Countries_Turkmenistan, 2 },
                { 222, Wizards.Properties.Resources.Globals_Countries_Turks_and_Caicos_Islands, 4 },
                { 223, Wizards.Properties.Resources.Globals_Countries_Tuvalu, 3 },
                { 224, Wizards.Properties.Resources.Globals_Countries_Uganda, 1 },
                { 225, Wizards.Properties.Resources.Globals_Countries_Ukraine, 5 },
                { 226, Wizards.Properties.Resources.Globals_Countries_United_Arab_Emirates, 6 },
                { 227, Wizards.Properties.Resources.Globals_Countries_United_Kingdom, 5 },
                { 228, Wizards.Properties.Resources.Globals_Countries_United_States, 7 },
                { 229, Wizards.Properties.Resources.Globals_Countries_Uruguay, 8 },
                { 230, Wizards.Properties.Resources.Globals_Countries_Uzbekistan, 2 },
                { 231, Wizards.Properties.Resources.Globals_Countries_Vanuatu, 3 },
                { 232, Wizards.Properties.Resources.Globals_Countries_Venezuela, 8 },
                { 233, Wizards.Properties.Resources.Globals_Countries_Vietnam, 2 },
                { 234, Wizards.Properties.Resources.Globals_Countries_Virgin_Islands, 4 },
                { 235, Wizards.Properties.Resources.Globals_Countries_Wallis_and_Futuna_Islands, 3 },
                { 236, Wizards.Properties.Resources.Globals_Countries_Yemen, 6 },
                { 237, Wizards.Properties.Resources.Globals_Countries_Zambia, 1 },
                { 238, Wizards.Properties.Resources.Globals_Countries_Zimbabwe, 1 },
            };

            // Returned under the List<Country> type, so callers see only the standard list API and
            // not the extra Add overload, although the object is still a Countries instance. A new
            // list is built on every call, so a caller's changes, such as sorting by name or
            // removing the Unknown row, never reach later callers. The cost is 238 new objects
            // plus a resource read for each row on every call. A caller that needs the list
            // repeatedly can keep one result.
            return countries;
        }

        /// <summary>
        /// Function to get the list of regions.
        /// </summary>
        /// <returns>The list of regions.</returns>
        public static Dictionary<int, string> GetRegions()
        {
            // Builds a new dictionary on each call holding exactly the nine codes 0 to 8 used by
            // Country.Region, with 0 mapped to the None string that serves the Unknown country.
            // Dictionary initializers call Add, so a repeated key here would throw
            // ArgumentException every time the method runs, not at compile time. For example, a
            // Country with Region 6, such as Qatar, gets the Middle East string from
            // GetRegions()[6]. TryGetValue avoids an exception for a code that is not listed.
            return new Dictionary<int, string>()
            {
                { 0, Wizards.Properties.Resources.Globals_Regions_None },
                { 1, Wizards.Properties.Resources.Globals_Regions_Africa },
                { 2, Wizards.Properties.Resources.Globals_Regions_Asia },
                { 3, Wizards.Properties.Resources.Globals_Regions_Australia },
                { 4, Wizards.Properties.Resources.Globals_Regions_Caribbean },
                { 5, Wizards.Properties.Resources.Globals_Regions_Europe },
                { 6, Wizards.Properties.Resources.Globals_Regions_Middle_East },
                { 7, Wizards.Properties.Resources.Globals_Regions_North_America },
                { 8, Wizards.Properties.Resources.Globals_Regions_South_America },
            };
        }


    }
}
