namespace DormeTra.RendaVan.JobDesign
{
	/// <summary>
	/// XML text, edited in place or in the XML editor.
	/// </summary>
	public class XMLPersistText : PersistText
	{
		public XMLPersistText(string Text, bool Editable)
			: base(Text, Editable)
		{
		}

		public override string Extension { get { return ".xml"; } }
		public override string Filter { get { return "XML files (*.xml)|*.xml|All files (*.*)|*.*"; } }
	}
}
