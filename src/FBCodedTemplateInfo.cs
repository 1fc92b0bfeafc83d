/*
 * Parses a function block template description from XML into a plain settable object. Load reads
 * the id, default language and the summary fields. It then picks the localized desc and
 * palettePath, first matching the current UI language and then the default language. Any failure
 * ends as a RepositoryException.
 */
using System;
using System.Xml.Linq;
using System.Globalization;

namespace Radius.SiriusCAD.Cloud.Common
{
	public class FBCodedTemplateInfo
	{
		public static FBCodedTemplateInfo Load(XElement xe)
		{
			if (xe == null)
			{
				throw new ArgumentNullException("xe");
			}
			try
			{
				// Every attribute and element read here is required. A missing one causes a
				// NullReferenceException on .Value, which the catch below turns into a
				// RepositoryException with the InvalidXML message. A bad GUID fails the same way.
				Guid id = Guid.Parse(xe.Attribute("id").Value);
				string defLang = xe.Attribute("defaultLang").Value;

				XElement sum = xe.Element("summary");
				string category = sum.Element("category").Value;
				string name = sum.Element("name").Value;
				string typeName = sum.Element("typeName").Value;

				string currentLang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				string desc = null;
				// Matches by prefix, so lang="de-AT" matches "de". A local element without a lang
				// attribute that is reached before a match throws and fails the whole load.
				foreach (XElement e in sum.Element("desc").Elements("local"))
				{
					if (e.Attribute("lang").Value.StartsWith(currentLang))
					{
						desc = e.Value;
						break;
					}
				}
				if (desc == null)
				{
					foreach (XElement e in sum.Element("desc").Elements("local"))
					{
						if (e.Attribute("lang").Value == defLang)
						{
							desc = e.Value;
							break;
						}
					}
				}
				// If neither language matches, the exception message is just the field name. The
				// RepositoryException catch passes it on without wrapping.
				if (desc == null)
				{
					throw new RepositoryException("desc");
				}

				string palettePath = null;
				foreach (XElement e in sum.Element("palettePath").Elements("local"))
				{
					if (e.Attribute("lang").Value.StartsWith(currentLang))
					{
						palettePath = e.Value;
						break;
					}
				}
				if (palettePath == null)
				{
					foreach (XElement e in sum.Element("palettePath").Elements("local"))
					{
						if (e.Attribute("lang").Value == defLang)
						{
							palettePath = e.Value;
							break;
						}
					}
				}
				if (palettePath == null)
				{
					throw new RepositoryException("palettePath");
				}

				return new FBCodedTemplateInfo(id, category, name, typeName, desc, palettePath);
			}
			catch (RepositoryException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new RepositoryException(MsgStrings.InvalidXML, exc);
			}
		}

		public FBCodedTemplateInfo()
		{
			Id = Guid.Empty;
			Category = string.Empty;
			Name = string.Empty;
			TypeName = string.Empty;
			Desc = string.Empty;
			PalettePath = string.Empty;
		}

		/// <summary>
		/// Null strings are stored as "", so the string properties start out non-null; the public
		/// setters can still assign null.
		/// </summary>
		public FBCodedTemplateInfo(Guid id, string category, string name, string typeName, string desc, string palettePath) : this()
		{
			Id = id;
			Category = category ?? string.Empty;
			Name = name ?? string.Empty;
			TypeName = typeName ?? string.Empty;
			Desc = desc ?? string.Empty;
			PalettePath = palettePath ?? string.Empty;
		}

		public Guid Id { get; set; }

		public string Category { get; set; }

		public string Name { get; set; }

		public string TypeName { get; set; }

		public string Desc { get; set; }

		public string PalettePath { get; set; }

		public override string ToString()
		{
			return string.Format("Id={0}, Category={1}, Name={2}, TypeName={3}, Desc={4}, PalettePath={5}",
				Id, Category, Name, TypeName, Desc, PalettePath);
		}
	}
} // Radius.SiriusCAD.Cloud.Common
