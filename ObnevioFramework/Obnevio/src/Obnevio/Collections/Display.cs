namespace Obnevio.Collections
{
    /// <summary>
    /// A value with the text shown for it in lists.
    /// </summary>
    public class Display<T>
    {
        public Display(T value, string displayValue)
        {
            Value = value;
            DisplayValue = displayValue;
        }

        public T Value { get; private set; }
        public string DisplayValue { get; private set; }

        public override string ToString()
        {
            return DisplayValue;
        }
    }
}
