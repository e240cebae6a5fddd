/*
 * Declares two attributes, each allowed once per class. ProductDefinitionNode ties a class to a
 * node manager class ID and name, a group, and lists of product names and image names.
 * CertificationNode carries a Vd byte and an address.
 */
using System;

namespace TELTANEX.VALRIBEX.Storage
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
	public class ProductDefinitionNode : Attribute
	{
		public ushort NodeManagerClassID;
		public string NodeManagerClassName;
		public string Group = "";

		public string[] Products;
		public string[] ToolBoxImages;
		public string[] SystemViewImages;
		public string[] WireingImages;
		public string[] TreeViewImages;


		/// <summary>
		/// The private parameterless constructor means the attribute must always be given its
		/// arguments.
		/// </summary>
		private ProductDefinitionNode() {}
		/// <summary>
		/// Wraps each single string in a one-element array, so both constructors fill the same
		/// array fields.
		/// </summary>
		public ProductDefinitionNode(ushort nodeManagerClassID, string nodeManagerClassName, 
			string group, string product, string toolBoxImage, string systemViewImage, string wireingImage,
			string treeViewImage)
		{
			NodeManagerClassID = nodeManagerClassID;
			NodeManagerClassName = nodeManagerClassName;
			Group = group;
			Products = new string[1];
			Products[0] = product;
			ToolBoxImages = new string[1];
			SystemViewImages = new string[1];
			WireingImages = new string[1];
			TreeViewImages = new string[1];
			ToolBoxImages[0] = toolBoxImage;
			SystemViewImages[0] = systemViewImage;
			WireingImages[0] = wireingImage;
			TreeViewImages[0] = treeViewImage;
		}

		/// <summary>
		/// The fields end up referring to the caller's arrays rather than to copies. A null array
		/// throws when its Length is read.
		/// </summary>
		public ProductDefinitionNode(ushort nodeManagerClassID, string nodeManagerClassName, 
			string group, string[] products, string[] toolBoxImages, string[] systemViewImages, string[] wireingImages,
				string[] treeViewImages)
		{
			NodeManagerClassID = nodeManagerClassID;
			NodeManagerClassName = nodeManagerClassName;
			Group = group;
			Products = new string[products.Length];
			Products = products;
			ToolBoxImages = new string[toolBoxImages.Length];
			SystemViewImages = new string[systemViewImages.Length];
			WireingImages = new string[wireingImages.Length];
			TreeViewImages = new string[treeViewImages.Length];
			ToolBoxImages = toolBoxImages;
			SystemViewImages = systemViewImages;
			WireingImages = wireingImages;
			TreeViewImages = treeViewImages;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
	public class CertificationNode : System.Attribute
	{
		public byte Vd;
		public ushort Address;

		private CertificationNode() {}
		public CertificationNode(byte vd, ushort address)
		{
			Vd = vd;
			Address = address;
		}
		
	}
}
