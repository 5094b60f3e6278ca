using System;
using System.Collections;
using System.Runtime.Serialization;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Checks each type that a mission pak file names before an object of it is made, refusing all
	/// but the editor's own types and the lists, strings and numbers inside them, so that a pak from
	/// someone else can create no other object.
	/// </summary>
	public class MissionPakSurrogateSelector : SurrogateSelector
	{
		/// <summary>
		/// Refuses a type that a mission pak may not hold; other types read as before.
		/// </summary>
		/// <param name="type">The type named in the file.</param>
		/// <param name="context">The context of the reading.</param>
		/// <param name="selector">The selector that found the surrogate.</param>
		/// <returns>The surrogate for the type, if one was added.</returns>
		public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
		{
			if (type.Assembly != typeof(MissionPak).Assembly && type != typeof(ArrayList) && type != typeof(object[]) && type != typeof(string) && !type.IsPrimitive)
				throw new SerializationException("A mission pak cannot hold the type " + type.FullName + ".");
			return base.GetSurrogate(type, context, out selector);
		}
	}
}
