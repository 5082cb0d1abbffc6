using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Gives the ribbon the pages of all categories, in order. Bound with a MultiBinding on
    /// Categories and Categories.Count, so adding or removing a category refreshes the pages.
    /// </summary>
    public class RibbonPagesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var categories = values[0] as IEnumerable<CategoryModel>;
            return categories == null ? null : categories.SelectMany(c => c.Pages).ToList();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Style of a backstage item's container by its ItemType: SeparatorStyle for separators, the
    /// Style resource named by ItemStyle for buttons, the plain tab style for tabs.
    /// </summary>
    public class BackstageItemStyleSelector : StyleSelector
    {
        public Style SeparatorStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            var model = item as BackstageItemModel;
            if (model == null)
            {
                return null;
            }

            switch (model.ItemType)
            {
                case BackstageItemType.Separator:
                    return SeparatorStyle;
                case BackstageItemType.Button:
                    return ((FrameworkElement)container).TryFindResource(model.ItemStyle) as Style;
                default:
                    return null;
            }
        }
    }

    /// <summary>The page of a backstage tab: the DataTemplate resource named by its Template.</summary>
    public class BackstageTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var model = item as BackstageItemModel;
            if (model == null || model.Template == null)
            {
                return null;
            }

            return ((FrameworkElement)container).TryFindResource(model.Template) as DataTemplate;
        }
    }
}
