/*
 * Implements IDataReader for XML. Deserialize wraps the given TextReader in an XmlReader built
 * from the constructor's settings, skips to the first content node, and lets an XmlSerializer for
 * the requested type build the object. CreateSettings supplies settings that leave the input open
 * and drop comments, whitespace and processing instructions.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using JsonFx.Json;

namespace JsonFx.Xml
{
	/// <summary>
	/// Deserializes XML strings into C# objects
	/// </summary>
	public class XmlDataReader : IDataReader
	{
		#region Constants

		public const string XmlMimeType = "application/xml";

		#endregion Constants

		#region Fields

		private readonly XmlReaderSettings Settings;

		#endregion Fields

		#region Init

		/// <summary>
		/// Settings are required and kept for every Deserialize call; null throws
		/// ArgumentNullException.
		/// </summary>
		public XmlDataReader(XmlReaderSettings settings, XmlSerializerNamespaces namespaces)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			this.Settings = settings;

			if (namespaces == null)
			{
				namespaces = new XmlSerializerNamespaces();
				namespaces.Add(String.Empty, String.Empty);
			}
		}

		#endregion Init

		#region IDataReader

		public string ContentType
		{
			get { return XmlMimeType; }
		}

		public object Deserialize(TextReader input, Type type)
		{
			XmlReader xml = XmlReader.Create(input, this.Settings);
			// Skips the declaration and other non-content nodes so the serializer starts at the
			// root element.
			xml.MoveToContent();

			XmlSerializer serializer = new XmlSerializer(type);
			return serializer.Deserialize(xml);
		}

		#endregion IDataReader

		#region Utility Methods

		/// <summary>
		/// Creates reader settings which ignore irrelevant XML infoset
		/// </summary>
		/// <returns></returns>
		public static XmlReaderSettings CreateSettings()
		{
			// CloseInput false leaves the caller's TextReader open after parsing. A null
			// XmlResolver means external resources are not resolved.
			return new XmlReaderSettings
			{
				CloseInput = false,
				ConformanceLevel = ConformanceLevel.Auto,
				IgnoreComments = true,
				IgnoreWhitespace = true,
				IgnoreProcessingInstructions = true,
				XmlResolver = null
			};
		}

		#endregion Utility Methods
	}

}
