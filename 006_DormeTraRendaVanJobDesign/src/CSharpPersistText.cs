namespace DormeTra.RendaVan.JobDesign
{
	/// <summary>
	/// C# script text, edited in place or in the C# editor.
	/// </summary>
	public class CSharpPersistText : PersistText
	{
		public CSharpPersistText(string Text, bool Editable)
			: base(Text, Editable)
		{
		}

		public override string Extension { get { return ".cs"; } }
		public override string Filter { get { return "C# files (*.cs)|*.cs|All files (*.*)|*.*"; } }
	}
}
