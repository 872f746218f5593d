// Stand-in for JsonFx.Json's IDataReader: a reader that turns text of one content type into
// objects. The game's own XmlDataReader (src/JsonFx/Xml) implements it.
using System;
using System.IO;

namespace JsonFx.Json
{
	public interface IDataReader
	{
		string ContentType { get; }

		object Deserialize(TextReader input, Type data);
	}
}
