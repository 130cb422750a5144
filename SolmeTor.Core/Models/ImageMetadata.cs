/*
 * Describes a stored image: when it was created, its kind and file format, and an optional
 * thumbnail as raw bytes. Data-contract names are used for serialization and Display names for
 * labels.
 */
using System;
using System.IO;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SolmeTor.Core.Enums;

namespace SolmeTor.Core.Models
{
	[DataContract]
	public class ImageMetadata : Thing
	{
		[DataMember(Name = "CreatedDateTime")]
		[Display(Name = "Created Date/Time")]
		public DateTime? CreatedDateTime { get; set; }
		[DataMember(Name = "ImageType")]
		[Display(Name = "Image Type")]
		public ImageType ImageType { get; set; }
		[DataMember(Name = "FileType")]
		[Display(Name = "File Type")]
		public ImageFileType FileType { get; set; }
		[DataMember(Name = "Thumbnail")]
		[Display(Name = "Thumbnail")]
		public byte[] Thumbnail { get; set; }
	}
}
