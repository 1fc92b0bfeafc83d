/*
 * Defines the library's exception types. Each derives from ApplicationException and offers the
 * usual four constructors: empty, message, message with inner exception, and a serialization
 * constructor. None adds fields or behaviour, so callers tell failures apart only by type.
 */
using System;
using System.Runtime.Serialization;

namespace Radius.SiriusCAD.Cloud.Common
{
	/// <summary>
	/// The Serializable attribute together with the serialization constructor lets an instance be
	/// serialized and restored with its message and inner exception.
	/// </summary>
	[Serializable]
	public class ObjectExpiredException : ApplicationException
	{
		public ObjectExpiredException()
		{
		}
		public ObjectExpiredException(string message) : base(message)
		{
		}
		public ObjectExpiredException(string message, Exception innerException) : base(message, innerException)
		{
		}
		/// <summary>
		/// Called by the runtime when deserializing. It only hands the data to the base class,
		/// because this type stores nothing extra.
		/// </summary>
		public ObjectExpiredException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	public class CloudOperationException : ApplicationException
	{
		public CloudOperationException()
		{
		}
		public CloudOperationException(string message) : base(message)
		{
		}
		public CloudOperationException(string message, Exception innerException) : base(message, innerException)
		{
		}
		public CloudOperationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	public class InconsistentException : ApplicationException
	{
		public InconsistentException()
		{
		}
		public InconsistentException(string message) : base(message)
		{
		}
		public InconsistentException(string message, Exception innerException) : base(message, innerException)
		{
		}
		public InconsistentException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	public class EnvironmentException : ApplicationException
	{
		public EnvironmentException()
		{
		}
		public EnvironmentException(string message) : base(message)
		{
		}
		public EnvironmentException(string message, Exception innerException) : base(message, innerException)
		{
		}
		public EnvironmentException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	public class CADGuardantException : ApplicationException
	{
		public CADGuardantException()
		{
		}
		public CADGuardantException(string message) : base(message)
		{
		}
		public CADGuardantException(string message, Exception innerException) : base(message, innerException)
		{
		}
		public CADGuardantException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// Raised by the manifest and template parsers (CDUInfo, FBCodedTemplateInfo, LNTemplateInfo,
	/// RepositoryInfo) for unreadable or invalid XML. Some of them keep the underlying error as the
	/// inner exception.
	/// </summary>
	[Serializable]
	public class RepositoryException : ApplicationException
	{
		public RepositoryException()
		{
		}
		public RepositoryException(string message) : base(message)
		{
		}
		public RepositoryException(string message, Exception innerException) : base(message, innerException)
		{
		}
		public RepositoryException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	public class WebServiceModelException : ApplicationException
	{
		public WebServiceModelException()
		{
		}
		public WebServiceModelException(string message) : base(message)
		{
		}
		public WebServiceModelException(string message, Exception innerException) : base(message, innerException)
		{
		}
		public WebServiceModelException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
} // Radius.SiriusCAD.Cloud.Common
