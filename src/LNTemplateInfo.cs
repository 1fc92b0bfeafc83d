/*
 * Parses a logical node template description from XML into a plain settable object. It follows the
 * same steps as the function block template parser, with an lnClass field and an optional
 * repository id. Both desc and palettePath must resolve in the current or default language, or a
 * RepositoryException is thrown.
 */
using System;
using System.Xml.Linq;
using System.Globalization;

namespace Radius.SiriusCAD.Cloud.Common
{
	public class LNTemplateInfo
	{
		public static LNTemplateInfo Load(XElement xe)
		{
			if (xe == null)
			{
				throw new ArgumentNullException("xe");
			}
			try
			{
				Guid id = Guid.Parse(xe.Attribute("id").Value);
				// repositoryId is optional. A missing or malformed value leaves Guid.Empty instead
				// of failing, unlike id just above.
				Guid.TryParse(xe.Attribute("repositoryId")?.Value, out Guid repositoryId);
				string defLang = xe.Attribute("defaultLang").Value;

				XElement sum = xe.Element("summary");
				// lnClass is required. A missing element throws and is reported as invalid XML.
				string lnClass = sum.Element("lnClass").Value;

				string currentLang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				string desc = null;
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
				// The message is only the field name, and the catch below rethrows it unwrapped.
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

				return new LNTemplateInfo(id, repositoryId, lnClass, desc, palettePath);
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

		public LNTemplateInfo()
		{
			Id = Guid.Empty;
			RepositoryId = Guid.Empty;
			LNClass = string.Empty;
			Desc = string.Empty;
			PalettePath = string.Empty;
		}

		/// <summary>
		/// Nulls for the string fields become "". The two GUIDs are stored as given.
		/// </summary>
		public LNTemplateInfo(Guid id, Guid repositoryId, string lnClass, string desc, string palettePath) : this()
		{
			Id = id;
			RepositoryId = repositoryId;
			LNClass = lnClass ?? string.Empty;
			Desc = desc ?? string.Empty;
			PalettePath = palettePath ?? string.Empty;
		}

		public Guid Id { get; set; }

		public Guid RepositoryId { get; set; }

		public string LNClass { get; set; }

		public string Desc { get; set; }

		public string PalettePath { get; set; }

		public override string ToString()
		{
			return string.Format("Id={0}, RepositoryId={1} LNClass={2}, Desc={3}, PalettePath={4}",
				Id, RepositoryId, LNClass, Desc, PalettePath);
		}
	}
} // Radius.SiriusCAD.Cloud.Common
