/*
 * Reads and writes a skin file as XML and applies a stored skin to a live form. LoadFrom and Save
 * use the same layout: an Info header with an optional PNG screenshot, then one Form element per
 * SkinObject holding its Component records. Each property value goes through the paired helpers
 * WriteValue and ReadValue, keyed by the value's assembly-qualified type name. ApplyTo picks the
 * skin whose FormName equals the form's runtime type name and lets it apply itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DaldeRix.Skins
{
	/// <summary>
	/// The body of a skin file, one SkinObject per form. The file is XML: an Info header and one
	/// Form element per form with its Component records in order. Property values are kept as
	/// invariant strings where their TypeConverter can, else as base64 of the bytes the
	/// converter gives (images).
	/// </summary>
	public class SkinObjectCollection : List<SkinObject>
	{
		/// <summary>
		/// Reads a skin file and replaces info with its header. With headerOnly the forms are not
		/// read and the collection comes back empty.
		/// </summary>
		public static SkinObjectCollection LoadFrom(string fileName, ref SkinInfo info, bool headerOnly)
		{
			// The Info element must exist, because every header read below goes through it.
			XElement root = XDocument.Load(fileName).Root;
			XElement header = root.Element("Info");
			info = new SkinInfo();
			info.Mode = (string)header.Attribute("Mode");
			info.Definition = (string)header.Attribute("Definition");
			info.ApplicationVersion = (string)header.Attribute("ApplicationVersion");
			info.InterfaceVersion = (string)header.Attribute("InterfaceVersion");
			// The explicit int cast on XAttribute throws when the attribute is absent, while the
			// string casts above just yield null, so both version numbers are required.
			info.MajorVersion = (int)header.Attribute("MajorVersion");
			info.MinorVersion = (int)header.Attribute("MinorVersion");
			XElement screenShot = header.Element("ScreenShot");
			if (screenShot != null)
			{
				// The screenshot text is the base64 of the PNG bytes that Save writes.
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(screenShot.Value)))
				using (Image image = Image.FromStream(stream))
				{
					// Copying into a new Bitmap detaches the picture from the stream, since
					// Image.FromStream needs its stream open for the image's lifetime and both are
					// disposed here.
					info.ScreenShot = new Bitmap(image);
				}
			}

			SkinObjectCollection skins = new SkinObjectCollection();
			// With headerOnly the method returns before any Form element is read, but info and its
			// screenshot are already filled.
			if (headerOnly)
			{
				return skins;
			}
			foreach (XElement formElement in root.Elements("Form"))
			{
				SkinObject skin = new SkinObject();
				skin.FormName = (string)formElement.Attribute("Name");
				foreach (XElement componentElement in formElement.Elements("Component"))
				{
					SkinComponent component = new SkinComponent();
					component.Name = (string)componentElement.Attribute("Name");
					component.ParentName = (string)componentElement.Attribute("ParentName");
					component.TypeName = (string)componentElement.Attribute("TypeName");
					// ChildIndex, Added and Deleted are required like the version numbers;
					// ParentName and TypeName may be absent and read as null, which matches Save
					// omitting them when null.
					component.ChildIndex = (int)componentElement.Attribute("ChildIndex");
					component.Added = (bool)componentElement.Attribute("Added");
					component.Deleted = (bool)componentElement.Attribute("Deleted");
					foreach (XElement propertyElement in componentElement.Elements("Property"))
					{
						// ReadValue rebuilds the value from the element's Type attribute together
						// with its Value or Binary attribute.
						component.Properties[(string)propertyElement.Attribute("Name")] = ReadValue(propertyElement);
					}
					skin.Components.Add(component);
				}
				skins.Add(skin);
			}
			return skins;
		}

		public void Save(string fileName, SkinInfo info)
		{
			// Null strings are written as empty attributes, so a null Mode saved and loaded again
			// comes back as "" rather than null.
			XElement header = new XElement("Info",
				new XAttribute("Mode", info.Mode ?? ""),
				new XAttribute("Definition", info.Definition ?? ""),
				new XAttribute("ApplicationVersion", info.ApplicationVersion ?? ""),
				new XAttribute("InterfaceVersion", info.InterfaceVersion ?? ""),
				new XAttribute("MajorVersion", info.MajorVersion),
				new XAttribute("MinorVersion", info.MinorVersion));
			if (info.ScreenShot != null)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					// The screenshot is re-encoded as PNG whatever format it was loaded in.
					info.ScreenShot.Save(stream, ImageFormat.Png);
					header.Add(new XElement("ScreenShot", Convert.ToBase64String(stream.ToArray())));
				}
			}

			// LoadFrom never checks the root element's name, only its Info and Form children.
			XElement root = new XElement("Skin", header);
			foreach (SkinObject skin in this)
			{
				XElement formElement = new XElement("Form", new XAttribute("Name", skin.FormName));
				foreach (SkinComponent component in skin.Components)
				{
					XElement componentElement = new XElement("Component",
						new XAttribute("Name", component.Name),
						new XAttribute("ChildIndex", component.ChildIndex),
						new XAttribute("Added", component.Added),
						new XAttribute("Deleted", component.Deleted));
					// Leaving the attribute out when null lets LoadFrom's string cast restore
					// null.
					if (component.ParentName != null)
					{
						componentElement.Add(new XAttribute("ParentName", component.ParentName));
					}
					if (component.TypeName != null)
					{
						componentElement.Add(new XAttribute("TypeName", component.TypeName));
					}
					foreach (KeyValuePair<string, object> property in component.Properties)
					{
						componentElement.Add(WriteValue(property.Key, property.Value));
					}
					formElement.Add(componentElement);
				}
				root.Add(formElement);
			}
			new XDocument(root).Save(fileName);
		}

		/// <summary>
		/// The skin of the form type with this name; null when the skin has none.
		/// </summary>
		public SkinObject Find(string formName)
		{
			// List.Find returns the first match, or null when no skin has that form name.
			return base.Find(skin => skin.FormName == formName);
		}

		public void ApplyTo(Form form)
		{
			// Only the short type name is compared, so two form classes with the same name in
			// different namespaces get the same skin.
			SkinObject skin = Find(form.GetType().Name);
			if (skin != null)
			{
				skin.ApplyTo(form);
			}
		}

		// A null value is written without a type and read back as null.
		private static XElement WriteValue(string name, object value)
		{
			XElement element = new XElement("Property", new XAttribute("Name", name));
			if (value == null)
			{
				// Without a Type attribute, ReadValue returns null.
				return element;
			}
			// The assembly-qualified name lets ReadValue's Type.GetType find the type outside this
			// assembly.
			element.Add(new XAttribute("Type", value.GetType().AssemblyQualifiedName));
			TypeConverter converter = TypeDescriptor.GetConverter(value);
			// The converter must work in both directions for the text form to be read back; an
			// image's converter fails this test and gives a byte array instead.
			if (converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)))
			{
				element.Add(new XAttribute("Value", converter.ConvertToInvariantString(value)));
			}
			else
			{
				element.Add(new XAttribute("Binary", Convert.ToBase64String((byte[])converter.ConvertTo(value, typeof(byte[])))));
			}
			return element;
		}

		private static object ReadValue(XElement element)
		{
			string typeName = (string)element.Attribute("Type");
			if (typeName == null)
			{
				return null;
			}
			// Type.GetType with throwOnError true throws for a type it cannot find, which aborts
			// the whole LoadFrom.
			TypeConverter converter = TypeDescriptor.GetConverter(Type.GetType(typeName, true));
			string binary = (string)element.Attribute("Binary");
			if (binary != null)
			{
				// When both attributes are present, Binary takes precedence over Value.
				return converter.ConvertFrom(Convert.FromBase64String(binary));
			}
			return converter.ConvertFromInvariantString((string)element.Attribute("Value"));
		}
	}
}
