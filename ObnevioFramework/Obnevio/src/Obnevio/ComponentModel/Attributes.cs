using System;
using System.Drawing;

namespace Obnevio.ComponentModel
{
    /// <summary>
    /// Hides a property from the designers when false.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DesignerVisibleAttribute : Attribute
    {
        public DesignerVisibleAttribute(bool visible)
        {
            this.Visible = visible;
        }

        public bool Visible { get; private set; }
    }

    /// <summary>
    /// Keeps a class out of the setup wizard.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WizardIgnoreAttribute : Attribute
    {
        public WizardIgnoreAttribute(bool ignore)
        {
            this.Ignore = ignore;
        }

        public bool Ignore { get; private set; }
    }

    /// <summary>
    /// Orders properties in the edit panel: lower values come first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SortableAttribute : Attribute
    {
        public SortableAttribute(int order)
        {
            this.Order = order;
        }

        public int Order { get; private set; }
    }

    /// <summary>
    /// Where an edit control is placed in its panel.
    /// </summary>
    public enum EditPanelLocation
    {
        Body,
        Title
    }

    /// <summary>
    /// How the selected edit panel is marked.
    /// </summary>
    public enum SelectionStyle
    {
        Border,
        Background
    }

    /// <summary>
    /// Names the control that edits a property in the edit panel, by type or by assembly-qualified
    /// type name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EditControlAttribute : Attribute
    {
        private readonly string typeName;
        private Type type;

        public EditControlAttribute(string typeName, bool showTitle)
        {
            this.typeName = typeName;
            this.ShowTitle = showTitle;
            this.ShowInstructions = true;
        }

        public EditControlAttribute(Type type, bool showTitle)
            : this(type.AssemblyQualifiedName, showTitle)
        {
            this.type = type;
        }

        public Type EditControlType
        {
            get
            {
                if (this.type == null)
                    this.type = TypeGetter.GetType(this.typeName);
                return this.type;
            }
        }

        public bool ShowTitle { get; private set; }
        public bool ShowInstructions { get; set; }
        public EditPanelLocation Location { get; set; }
    }

    /// <summary>
    /// Look of the panel that holds a property's edit control.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EditPanelDisplayOptionsAttribute : Attribute
    {
        public EditPanelDisplayOptionsAttribute()
        {
            this.TitleBarHeight = -1;
            this.Border = 1;
            this.TitleFontSize = 8.25f;
        }

        public int TitleBarHeight { get; set; }
        public int Border { get; set; }
        public SelectionStyle SelectionStyle { get; set; }
        public bool TitleBorderOnly { get; set; }
        public float TitleFontSize { get; set; }
        public FontStyle TitleFontStyle { get; set; }
        public int MarginTop { get; set; }
        public int MarginBottom { get; set; }
        public int Offset { get; set; }
    }

    /// <summary>
    /// The categories a class shows as headers of its edit panel, in order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EditPanelHeaderAttribute : Attribute
    {
        private readonly string[] categories;

        public EditPanelHeaderAttribute(string[] categories)
        {
            this.categories = categories;
        }

        public string[] Categories
        {
            get { return Array.ConvertAll(this.categories, GetLocalizedCategory); }
        }

        protected virtual string GetLocalizedCategory(string id)
        {
            return id;
        }
    }

    /// <summary>
    /// The image shown for a class, read from resources by id.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class BitmapAttribute : Attribute
    {
        public BitmapAttribute(string resourceId)
        {
            this.ResourceId = resourceId;
        }

        public string ResourceId { get; private set; }

        public Image Bitmap
        {
            get
            {
                object value = GetObject();
                Icon icon = value as Icon;
                return icon != null ? icon.ToBitmap() : value as Image;
            }
        }

        protected virtual object GetObject()
        {
            return null;
        }
    }

    /// <summary>
    /// Instructions shown with a property's edit control.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class InstructionsAttribute : Attribute
    {
        public InstructionsAttribute(string instructions)
        {
            this.InstructionsValue = instructions;
        }

        protected string InstructionsValue { get; private set; }

        public virtual string Instructions
        {
            get { return this.InstructionsValue; }
        }
    }

    /// <summary>
    /// The help topic a page or dialog opens.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HelpTopicAttribute : Attribute
    {
        public string Keyword { get; set; }
    }

    /// <summary>
    /// Marks the options page shown first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class OptionDefaultAttribute : Attribute
    {
    }
}

namespace Obnevio.ComponentModel
{
    /// <summary>
    /// An enum value with data that goes with it (a size for a speckle size, a page range for a
    /// removal criterion).
    /// </summary>
    public class EnumWithData<TEnum, TData>
    {
        public EnumWithData(TEnum value, TData data)
        {
            EnumValue = value;
            EnumData = data;
        }

        public TEnum EnumValue { get; set; }
        public TData EnumData { get; set; }

        public override string ToString()
        {
            return EnumAttribute.GetDisplayName(EnumValue);
        }
    }

    /// <summary>
    /// The text shown for an enum value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumAttribute : Attribute
    {
        public EnumAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }

        /// <summary>
        /// The value's EnumAttribute or Description text, or its name.
        /// </summary>
        public static string GetDisplayName(object value)
        {
            if (value == null)
                return string.Empty;
            System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
            if (field != null)
            {
                foreach (object attribute in field.GetCustomAttributes(false))
                {
                    if (attribute is EnumAttribute)
                        return ((EnumAttribute)attribute).DisplayName;
                    if (attribute is System.ComponentModel.DescriptionAttribute)
                        return ((System.ComponentModel.DescriptionAttribute)attribute).Description;
                }
            }
            return value.ToString();
        }

        public static string GetDisplayName<T>(T value)
        {
            return GetDisplayName((object)value);
        }
    }
}
