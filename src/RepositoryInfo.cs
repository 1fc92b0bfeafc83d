/*
 * Holds a repository's id, behaviour flags, location, interface kind, name and description. Load
 * reads them from attributes of one XML element, and Save writes them back the same way, so Save's
 * output can be loaded again. Equals compares all six values.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common
{
	public class RepositoryInfo
	{
		public static RepositoryInfo Load(XElement xe)
		{
			if (xe == null)
			{
				throw new ArgumentNullException("xe");
			}
			try
			{
				Guid id = Guid.Parse(xe.Attribute("id").Value);
				// Enum.Parse accepts member names or numbers. For flags, a comma-separated list
				// such as "A, B" also works, which is the form ToString produces in Save. A
				// missing attribute or an unknown name fails the load.
				BehaviorFlags behaviorFlags = (BehaviorFlags)Enum.Parse(typeof(BehaviorFlags), xe.Attribute("behaviorFlags").Value);
				RepositoryLocation repositoryLocation = (RepositoryLocation)Enum.Parse(typeof(RepositoryLocation), xe.Attribute("repositoryLocation").Value);
				ReposInterface reposInterface = (ReposInterface)Enum.Parse(typeof(ReposInterface), xe.Attribute("reposInterface").Value);
				string name = xe.Attribute("name").Value;
				string desc = xe.Attribute("desc").Value;

				return new RepositoryInfo(id, behaviorFlags, repositoryLocation, reposInterface, name, desc);
			}
			catch (Exception exc)
			{
				throw new RepositoryException(MsgStrings.InvalidXML, exc);
			}
		}

		public RepositoryInfo()
		{
			Id = Guid.Empty;
			BehaviorFlags = BehaviorFlags.None;
			RepositoryLocation = RepositoryLocation.Unknown;
			ReposInterface = ReposInterface.Unknown;
			Name = string.Empty;
			Desc = string.Empty;
		}

		public RepositoryInfo(Guid id, BehaviorFlags behaviorFlags, RepositoryLocation repositoryLocation, ReposInterface reposInterface, string name, string desc) : this()
		{
			Id = id;
			BehaviorFlags = behaviorFlags;
			RepositoryLocation = repositoryLocation;
			ReposInterface = reposInterface;
			Name = name ?? string.Empty;
			Desc = desc ?? string.Empty;
		}

		public Guid Id { get; set; }

		public BehaviorFlags BehaviorFlags { get; set; }

		public RepositoryLocation RepositoryLocation { get; set; }

		public ReposInterface ReposInterface { get; set; }

		public string Name { get; set; }

		public string Desc { get; set; }

		public void Save(XElement xe)
		{
			if (xe == null)
			{
				throw new ArgumentNullException("xe");
			}

			// Clears all attributes and child content first, so saving into an element that
			// already holds these attributes does not fail on duplicate names.
			xe.RemoveAll();
			xe.Add(new XAttribute("id", Id.ToString()));
			xe.Add(new XAttribute("behaviorFlags", BehaviorFlags.ToString()));
			xe.Add(new XAttribute("repositoryLocation", RepositoryLocation.ToString()));
			xe.Add(new XAttribute("reposInterface", ReposInterface.ToString()));
			// Null strings are written as empty attributes, because XAttribute does not accept a
			// null value.
			xe.Add(new XAttribute("name", Name ?? string.Empty));
			xe.Add(new XAttribute("desc", Desc ?? string.Empty));
		}

		public override string ToString()
		{
			return string.Format("Id={0}, BehaviorFlags={1}, RepositoryLocation={2}, ReposInterface={3}, Name={4}, Desc={5}",
				Id, BehaviorFlags, RepositoryLocation, ReposInterface, Name, Desc);
		}

		/// <summary>
		/// Value comparison over all six properties. Name and Desc use ordinal string equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			var item = obj as RepositoryInfo;
			if (item == null)
			{
				return false;
			}

			return Id == item.Id &&
				BehaviorFlags == item.BehaviorFlags &&
				RepositoryLocation == item.RepositoryLocation &&
				ReposInterface == item.ReposInterface &&
				Name == item.Name &&
				Desc == item.Desc;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

} // Radius.SiriusCAD.Cloud.Common
