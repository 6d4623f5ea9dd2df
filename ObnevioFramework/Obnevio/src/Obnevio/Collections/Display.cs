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
        public string DisplayValue { get; set; }

        public override string ToString()
        {
            return DisplayValue;
        }
    }
}

namespace Obnevio.Collections
{
    /// <summary>
    /// Two values kept together.
    /// </summary>
    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public TFirst First { get; set; }
        public TSecond Second { get; set; }

        public override string ToString()
        {
            return First + ", " + Second;
        }
    }
}
