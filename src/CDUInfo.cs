/*
 * Builds a read-only description of a CDU from its XML manifest. FromFile loads the file and
 * passes the root element to FromXML, so every failure reaches the caller as a
 * RepositoryException. A missing typeId, summary, origin, lnClass or SCL part aborts parsing.
 * Other missing or malformed fields only set flags, which mark the display name as deprecated.
 * Display names and input descriptions are picked first by the current UI language and then by the
 * manifest's default language.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace Radius.SiriusCAD.Cloud.Common
{
	public class CDUInfo
	{
		public static CDUInfo FromFile(string manifestFilePath)
		{
			if (manifestFilePath == null)
			{
				throw new ArgumentNullException("manifestFilePath");
			}
			// Errors from loading the file itself, such as a missing file or malformed XML, are
			// wrapped here with the inner exception kept. RepositoryExceptions from FromXML are
			// rethrown as they are, so they are not wrapped twice.
			try
			{
				return FromXML(XElement.Load(manifestFilePath));
			}
			catch (RepositoryException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new RepositoryException(exc.Message, exc);
			}
		}

		public static CDUInfo FromXML(XElement xe)
		{
			if (xe == null)
			{
				throw new ArgumentNullException("xe");
			}
			try
			{
				var ret = new CDUInfo();
				// schemeWrongVers is set by a wrong schemeVers or by any missing or malformed
				// optional field. schemeOutdateVers is set only by a cduVers mismatch. Either flag
				// adds the deprecated prefix to the display name.
				var schemeWrongVers = false;
				var schemeOutdateVers = false;

				XAttribute att = xe.Attribute("typeId");
				if (att == null)
				{
					throw new ApplicationException("atribute \"typeId\" not found");
				}
				if (!Guid.TryParse(att.Value, out Guid typeId))
				{
					throw new ApplicationException("atribute \"typeId\" is invalid");
				}
				ret.TypeId = typeId;

				var summary = xe.Element("summary");
				if (summary == null)
				{
					throw new ApplicationException("element \"summary\" is not found");
				}
				ret.Origin = summary.Element("origin")?.Value;
				if (string.IsNullOrEmpty(ret.Origin))
				{
					throw new ApplicationException("element \"origin\" is not found or invalid");
				}
				ret.LNClass = summary.Element("lnClass")?.Value;
				if (string.IsNullOrEmpty(ret.LNClass))
				{
					throw new ApplicationException("element \"lnClass\" is not found or invalid");
				}
				var scl = xe.Element("SCL");
				ret.SCL = scl ?? throw new ApplicationException("element \"SCL\" is not found");

				// The SCL element is serialized with indentation and split into lines. Each line
				// is trimmed, so SCLStrings holds one line of markup per entry without leading
				// whitespace, and blank entries are dropped.
				foreach (var s in scl.ToString(SaveOptions.None).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
				{
					ret.SCLStrings.Add(s.Trim());
				}

				// A missing or non-numeric schemeVers leaves 0, because TryParse outputs 0 on
				// failure. That differs from MANIFEST_SCHEMEVERS (6), so such a manifest is
				// flagged.
				int schemeVers = 0;
				att = xe.Attribute("schemeVers");
				if (att != null)
				{
					int.TryParse(att.Value, out schemeVers);
				}
				if (MANIFEST_SCHEMEVERS != schemeVers)
				{
					schemeWrongVers = true;
				}

				// Same scheme as schemeVers: a missing value, "abc" or "2" all end up different
				// from MANIFEST_CDUVERS (1).
				int cduVers = 0;
				att = xe.Attribute("cduVers");
				if (att != null)
				{
					int.TryParse(att.Value, out cduVers);
				}
				if (MANIFEST_CDUVERS != cduVers)
				{
					schemeOutdateVers = true;
				}

				// "ru" is used only as a fallback for name lookups. A manifest without defaultLang
				// still parses but is flagged.
				var defLang = "ru";
				att = xe.Attribute("defaultLang");
				if (att != null)
				{
					defLang = att.Value;
				}
				else
				{
					schemeWrongVers = true;
				}

				// Only a missing element is flagged. An empty predefinedPrefix element is accepted
				// and stored as "".
				ret.PredefinedPrefix = summary.Element("predefinedPrefix")?.Value;
				if (ret.PredefinedPrefix == null)
				{
					schemeWrongVers = true;
				}

				// A missing or non-integer issuer flags the manifest and leaves Issuer at 0.
				var si = summary.Element("issuer")?.Value;
				if (string.IsNullOrEmpty(si) || !int.TryParse(si, out int issuer))
				{
					schemeWrongVers = true;
				}
				else
				{
					ret.Issuer = issuer;
				}

				var sd = summary.Element("deprecated")?.Value;
				// bool.TryParse accepts "true"/"false" in any letter case but not "1" or "yes";
				// those flag the manifest and leave Deprecated false.
				if (string.IsNullOrEmpty(sd) || !bool.TryParse(sd, out bool deprecated))
				{
					schemeWrongVers = true;
				}
				else
				{
					ret.Deprecated = deprecated;
				}

				var ss = summary.Element("studentMode")?.Value;
				if (string.IsNullOrEmpty(ss) || !bool.TryParse(ss, out bool studentMode))
				{
					schemeWrongVers = true;
				}
				else
				{
					ret.StudentMode = studentMode;
				}

				// projectSign is read from the root element, not from summary like the
				// neighbouring fields. An empty value is flagged.
				ret.ProjectSign = xe.Element("projectSign")?.Value;
				if (string.IsNullOrEmpty(ret.ProjectSign))
				{
					schemeWrongVers = true;
				}

				// The current language is two letters, e.g. "en". The first pass matches by
				// StartsWith, so lang="en-US" matches. The fallback pass needs an exact match with
				// defLang.
				var currentLang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				string displayName = null;

				var names = summary.Element("displayName");
				if (names == null)
				{
					schemeWrongVers = true;
				}
				else
				{
					foreach (var e in names.Elements("local"))
					{
						XAttribute a = e.Attribute("lang");
						if (a != null && a.Value.StartsWith(currentLang))
						{
							displayName = e.Value;
							break;
						}
					}

					if (displayName == null)
					{
						foreach (var e in names.Elements("local"))
						{
							XAttribute a = e.Attribute("lang");
							if (a != null && a.Value == defLang)
							{
								displayName = e.Value;
								break;
							}
						}
					}
				}

				var inputs = xe.Element("inputs");
				if (inputs != null)
				{
					var disXE = inputs.Element("discrete");
					if (disXE != null)
					{
						foreach (var disInXE in disXE.Elements("input"))
						{
							ret.DiscreteInputs.Add(ParseInput(disInXE, currentLang, defLang));
						}
					}

					var aXE = inputs.Element("analog");
					if (aXE != null)
					{
						foreach (var aInXE in aXE.Elements("input"))
						{
							ret.AnalogInputs.Add(ParseInput(aInXE, currentLang, defLang));
						}
					}
				}

				// With no usable name at all, the fixed text replaces the name whatever the flags
				// say. Otherwise a flag adds a prefix, e.g. "DEPRECATED VERSION! Breaker" for a
				// name "Breaker".
				if (displayName == null)
				{
					ret.DisplayName = "DEPRECATED VERSION";
				}
				else if (schemeWrongVers || schemeOutdateVers)
				{
					ret.DisplayName = "DEPRECATED VERSION! " + displayName;
				}
				else
				{
					ret.DisplayName = displayName;
				}

				return ret;
			}
			catch (Exception exc)
			{
				throw new RepositoryException(string.Format(MsgStrings.InvalidXML, ": " + exc.Message));
			}
		}

		public Guid TypeId { get; private set; }

		public string Origin { get; private set; }

		public string LNClass { get; private set; }

		public string PredefinedPrefix { get; private set; }

		public string DisplayName { get; private set; }

		public int Issuer { get; private set; }

		public bool Deprecated { get; private set; }

		public bool StudentMode { get; private set; }

		public string ProjectSign { get; private set; }

		public XElement SCL { get; private set; }

		/// <summary>
		/// These lists are created empty, so a manifest without inputs yields empty lists, never
		/// null.
		/// </summary>
		public IList<string> SCLStrings { get; private set; } = new List<string>();

		public IList<CDUInputDescriptor> DiscreteInputs { get; private set; } = new List<CDUInputDescriptor>();

		public IList<CDUInputDescriptor> AnalogInputs { get; private set; } = new List<CDUInputDescriptor>();

		/// <summary>
		/// The export file name is the origin value unchanged.
		/// </summary>
		public string ExportFileName => Origin;

		/// <summary>
		/// Private, so instances come only from FromXML and FromFile.
		/// </summary>
		CDUInfo()
		{
		}

		/// <summary>
		/// Reads one input element. The name attribute is required, while the description is
		/// optional and defaults to "". Because the fallback test is desc == string.Empty, a
		/// current-language entry with empty text also falls through to the defaultLang entry.
		/// </summary>
		private static CDUInputDescriptor ParseInput(XElement inXE, string currentLang, string defaultLang)
		{
			string name = inXE.Attribute("name")?.Value;
			if (name == null)
			{
				throw new ApplicationException("attribute <inputs><discrete/analog><input[name]> not found");
			}
			var desc = string.Empty;
			var descXE = inXE.Element("desc");
			if (descXE != null)
			{
				foreach (var e in descXE.Elements("local"))
				{
					XAttribute attr = e.Attribute("lang");
					if (attr != null && attr.Value.StartsWith(currentLang))
					{
						desc = e.Value;
						break;
					}
				}
				if (desc == string.Empty)
				{
					foreach (var e in descXE.Elements("local"))
					{
						XAttribute attr = e.Attribute("lang");
						if (attr != null && attr.Value == defaultLang)
						{
							desc = e.Value;
							break;
						}
					}
				}
			}

			return new CDUInputDescriptor { Name = name, Desc = desc };
		}

		/// <summary>
		/// Single-line summary of the fields, followed by one indented line per discrete input and
		/// then per analog input.
		/// </summary>
		public override string ToString()
		{
			var outString = string.Format("TypeId={0}, LNClass={1}, PredefinedPrefix={2}, DisplayName={3}, Issuer={4}, Deprecated={5}, StudentMode={6}, ProjectSign={7}, ExportFileName=\"{8}\", Origin=\"{9}\"",
				TypeId, LNClass, PredefinedPrefix, DisplayName, Issuer, Deprecated, StudentMode, ProjectSign, ExportFileName, Origin);
			foreach (var inp in DiscreteInputs)
			{
				outString += "\n    DiscreteInput: \"" + inp.Name + "\" (\"" + inp.Desc + "\")";
			}
			foreach (var inp in AnalogInputs)
			{
				outString += "\n    AnalogInput: \"" + inp.Name + "\" (\"" + inp.Desc + "\")";
			}
			return outString;
		}

		/// <summary>
		/// Expected manifest versions. FromXML compares schemeVers and cduVers with these and marks
		/// any other value as deprecated.
		/// </summary>
		public const int MANIFEST_SCHEMEVERS = 6;
		public const int MANIFEST_CDUVERS = 1;
	}
} // Radius.SiriusCAD.Cloud.Common
