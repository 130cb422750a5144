/*
 * Holds a serializable result: a ResultType, a message and full error text. Type and Message are
 * serialized as "Type" and "Mes", and the parameterless constructor starts at ResultType.Unknown.
 */
using System;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Foundation.Models
{
	[DataContract]
	public class AbstractResult : IResult
	{

		[DataMember(Name = "Type")]
		public ResultType Type
		{
			get;
			set;
		}

		[DataMember(Name = "Mes")]
		public string Message
		{
			get;
			set;
		}

		[DataMember]
		public string FullError
		{
			get;
			set;
		}



		// MARK: Constructor
		public AbstractResult()
			: this(ResultType.Unknown)
		{
		}

		public AbstractResult(ResultType type, string message = null)
		{
			Type = type;
			Message = message;
		}

	}
}
