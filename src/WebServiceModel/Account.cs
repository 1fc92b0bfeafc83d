/*
 * Account record with optional id, login and record version. It moves to and from XML attributes.
 * Password is neither read nor written by the XML methods.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
	public class Account
	{
		public Account()
		{
		}

		public int? Id { get; set; }

		public string Login { get; set; }

		public string Password { get; set; }

		public int? RecVersion { get; set; }

		public void FromXML(XElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			try
			{
				// The explicit conversions give null for a missing attribute. A non-integer id or
				// recVersion throws, and the catch wraps that as ArgumentException. Fields not
				// given in the XML are overwritten with null.
				this.Id = (int?)element.Attribute("id");
				this.Login = (string)element.Attribute("login");
				this.RecVersion = (int?)element.Attribute("recVersion");
			}
			catch (Exception exc)
			{
				throw new ArgumentException("Account FromXML parse error", exc);
			}
		}

		/// <summary>
		/// Adds only the values that are set and never clears the element. Calling it on an element
		/// that already has one of these attributes throws, because XElement refuses duplicate
		/// attribute names.
		/// </summary>
		public void ToXML(XElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (this.Id.HasValue)
			{
				element.Add(new XAttribute("id", this.Id));
			}
			if (this.Login != null)
			{
				element.Add(new XAttribute("login", this.Login));
			}
			if (this.RecVersion.HasValue)
			{
				element.Add(new XAttribute("recVersion", this.RecVersion));
			}
		}

		/// <summary>
		/// Compares Id, Login and RecVersion. Two nulls count as equal, and a null compared with a
		/// value does not. Password is not compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			var item = obj as Account;
			if (item == null)
			{
				return false;
			}
			else
			{
				return this.Id.Equals(item.Id) &&
					((this.Login == null && item.Login == null) || (this.Login != null && item.Login != null && this.Login.Equals(item.Login))) &&
					this.RecVersion.Equals(item.RecVersion);
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
} // Radius.SiriusCAD.Cloud.Common.WebServiceModel
