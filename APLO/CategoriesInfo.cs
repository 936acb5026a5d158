using System;

namespace WelteVan.Lite
{
    /// <summary>
    /// A category (and sub-category) of a sharing server, as the categories data file lists it
    /// </summary>
    public class CategoriesInfo
    {
        /// <summary>
        /// Name of the category
        /// </summary>
        public string categoryName = "";
        /// <summary>
        /// Name of the sub-category ("" when the category has none)
        /// </summary>
        public string subCategoryName = "";
    }
}
