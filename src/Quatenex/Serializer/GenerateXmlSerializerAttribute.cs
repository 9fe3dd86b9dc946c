/*
 * Class-only attribute that puts a type in the component-model category "XmlSerializer"; it adds
 * no other members.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace TordeRio.Quatenex.Serializer
{
	[ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class)]
	public class GenerateXmlSerializerAttribute : CategoryAttribute
	{
		/// <summary>constructor</summary>
		public GenerateXmlSerializerAttribute ()
			: base ("XmlSerializer") // init with category name
		{
		}
	}
}
