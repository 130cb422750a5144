/*
 * Maps each product group to the application IDs it contains. Every call builds a new list, so
 * callers may add or remove items without changing what later calls return. Exports and any group
 * without a case yield an empty list rather than null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace SolmeTor.Core.Models
{
	public static class ProductGroupExtensions
	{
		/// <summary>
		/// Declared as an extension on the enum, so it is called as group.ApplicationIds().
		/// </summary>
		public static List<SmartApplicationId> ApplicationIds(this ProductGroup group)
		{
			switch (group)
			{
				case ProductGroup.Admin:
					return new List<SmartApplicationId>(new SmartApplicationId[] {
						SmartApplicationId.ConfigEditor,
						SmartApplicationId.EmpMast,
						SmartApplicationId.SmartAdmin
					});
				case ProductGroup.CAD:
					return new List<SmartApplicationId>(new SmartApplicationId[] {
						SmartApplicationId.SmartCAD
					});
				case ProductGroup.CIC:
					return new List<SmartApplicationId>(new SmartApplicationId[] {
						SmartApplicationId.SmartCIC
					});
				case ProductGroup.Exports:
					// Exports has no applications of its own; the empty list lets callers iterate
					// without a null check.
					return new List<SmartApplicationId>();
				case ProductGroup.Infrastructure:
					return new List<SmartApplicationId>(new SmartApplicationId[] {
						SmartApplicationId.SmartChat,
						SmartApplicationId.SmartMap,
						SmartApplicationId.SmartUpdater,
						SmartApplicationId.SmartUpdaterAdministrator
					});
				case ProductGroup.Jail:
					return new List<SmartApplicationId>(new SmartApplicationId[] {
						SmartApplicationId.JailInmateIncidents
					});
				case ProductGroup.Mobile:
					return new List<SmartApplicationId>(new SmartApplicationId[] {
						SmartApplicationId.SmartMCT,
						SmartApplicationId.SmartMobile
					});
				case ProductGroup.Reporting:
					return new List<SmartApplicationId>(new SmartApplicationId[] {
						SmartApplicationId.SmartReports,
						SmartApplicationId.SmartShare,
						SmartApplicationId.SmartShareFlex,
						SmartApplicationId.SmartWeb
					});
				case ProductGroup.RMS:
					return new List<SmartApplicationId>(new SmartApplicationId[] {
						SmartApplicationId.MobileForms,
						SmartApplicationId.RMS
					});
				default:
					// Enum values with no case land here and get an empty list with zero capacity
					// instead of an exception.
					return new List<SmartApplicationId>(0);
			}
		}
	}
}
