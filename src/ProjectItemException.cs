/*
 * An ApplicationException that also carries the name of the item that caused the error. The name
 * is kept across serialization and shown in Message.
 */
using System;
using System.Runtime.Serialization;

namespace Radius.SiriusCAD.Cloud.Common
{
	[Serializable]
	public class ProjectItemException : ApplicationException
	{
		public string ItemName { get; set; }

		/// <summary>
		/// Appends the item name in parentheses, e.g. "Cannot open (Main)". A null name gives
		/// "Cannot open ()".
		/// </summary>
		public override string Message
		{
			get
			{
				return string.Format("{0} ({1})", base.Message, ItemName);
			}
		}

		public ProjectItemException(string message, string itemName) : base(message)
		{
			ItemName = itemName;
		}

		public ProjectItemException(string message, string itemName, Exception innerException) : base(message, innerException)
		{
			ItemName = itemName;
		}

		/// <summary>
		/// Reads the value stored under "itemName" by GetObjectData. The two methods must use the
		/// same key.
		/// </summary>
		public ProjectItemException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			ItemName = (string)info.GetValue("itemName", typeof(string));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("itemName", this.ItemName, typeof(string));
		}
	}
} // Radius.SiriusCAD.Cloud.Common
