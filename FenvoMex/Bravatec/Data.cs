// The maker's console data rows and small helpers (rows as the learning console sends them).
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Forms
{
    /// <summary>
    /// Name and value pair for a console call. DataAccess turns each Param into one JSON property
    /// under "Params", and a null Value is sent as JSON null.
    /// </summary>
    public class Param
    {
        public Param(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class MultiUserExtended
    {
        public int MultiId { get; set; }
        public int MultiUserId { get; set; }
    }

    /// <summary>
    /// Within this namespace, Single hides System.Single, which is why DataManager writes the full
    /// name Bravatec.Xamarin.Forms.Single.
    /// </summary>
    public class Single
    {
        public int SingleId { get; set; }
    }

    public class Generic_Configuration
    {
        public int Id { get; set; }
        public int Generic_Configuration_Key_Id { get; set; }
        public string Value { get; set; }
    }

    public class Generic_Configuration_Keys
    {
    }

    public class Generic_Configuration_Tables
    {
    }

    public class ProductsUsed
    {
        public int ProductId { get; set; }
        public int CustomCourseId { get; set; }
        public string Title { get; set; }
        public string IconUrl { get; set; }
        public string ImageUrl { get; set; }
        public int HTML5Live { get; set; }
        public string ScormLaunchUrl { get; set; }
    }

    public class ValidProduct
    {
        public int ProductId { get; set; }
        public int CustomCourseId { get; set; }
        public string CurrentStatus { get; set; }
        /// <summary>
        /// An int here, while the view rows below use double.
        /// </summary>
        public int PercentageComplete { get; set; }
    }

    public class MultiUsersValidUsers_Employees_View
    {
        public int ProductId { get; set; }
        public string CurrentStatus { get; set; }
        public double PercentageComplete { get; set; }
    }

    public class MultiUsersValidCustomCourses_View
    {
        public int CustomCoursesId { get; set; }
        public string CurrentStatus { get; set; }
        /// <summary>
        /// Nullable, so a row can come back with no percentage at all.
        /// </summary>
        public double? PercentageComplete { get; set; }
    }

    public class SingleUsersValidUsers_View
    {
        public int ProductId { get; set; }
        public string CurrentStatus { get; set; }
        public double PercentageComplete { get; set; }
    }

    public class SurveyInfoData
    {
        public Color ButtonBackgroundColor { get; set; }
        public Color ButtonBorderColor { get; set; }
        public Color ButtonTextColor { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Casing applied by StringExtentions.Format.
    /// </summary>
    public enum MenuTileTextType { Normal, UpperCase, LowerCase }

    public static class StringExtentions
    {
        public static string Format(string text, MenuTileTextType type)
        {
            // Null text stays null for every casing type.
            if (text == null) return null;
            switch (type)
            {
                // ToUpper and ToLower use the current culture.
                case MenuTileTextType.UpperCase: return text.ToUpper();
                case MenuTileTextType.LowerCase: return text.ToLower();
                // Covers Normal and any value outside the enum.
                default: return text;
            }
        }
    }

    public static class ListExtensions
    {
        /// <summary>The items whose key is listed in keys, in the order of keys.</summary>
        public static IEnumerable<T> SortBy<T>(this IEnumerable<T> items, List<string> keys, Func<T, string> key)
        {
            // Walks keys in order and yields every item whose key equals each one. Items whose key
            // is not listed are dropped, and a key listed twice repeats its items. For keys [b, a]
            // and items a1, b1, a2, the result is b1, a1, a2. The items are scanned once per key.
            return keys.SelectMany(k => items.Where(i => key(i) == k));
        }
    }

    public static class HelperMethods
    {
        /// <summary>The image for an icon path relative to the console root (an absolute URL is used as it is).</summary>
        public static ImageSource GetUrl(string path)
        {
            // Returns null for a null or blank path.
            if (string.IsNullOrWhiteSpace(path)) return null;
            // Only absolute http or https addresses are used as given. Any other absolute form,
            // such as a file URI, falls through and is joined to the root.
            if (Uri.TryCreate(path, UriKind.Absolute, out Uri absolute) && absolute.Scheme.StartsWith("http")) return ImageSource.FromUri(absolute);
            var root = Menu.Menu.DataManager.Options.ConsoleRootUrl;
            // Exactly one slash joins the two parts: a root ending in "R/" and the path
            // "/icons/a.png" give "R/icons/a.png".
            return ImageSource.FromUri(new Uri(root.TrimEnd('/') + "/" + path.TrimStart('/')));
        }
    }
}
