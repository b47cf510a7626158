using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
#pragma warning disable 679, 1591

namespace SOLMEREN.Tools.Dsl
{
	#region ModifierType
	/// <summary>
	/// Creates operation modifier types.
	/// </summary>
	[CLSCompliant(true)]
	public enum ModifierType
		: global::System.Int32
	{
		/// <summary>
		/// Public method
		/// </summary>
		[DescriptionResource("SOLMEREN.Tools.Dsl.ModifierType/Public.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		Public = 0,
		/// <summary>
		/// Private method
		/// </summary>
		[DescriptionResource("SOLMEREN.Tools.Dsl.ModifierType/Private.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		Private = 1,
		/// <summary>
		/// Internal method
		/// </summary>
		[DescriptionResource("SOLMEREN.Tools.Dsl.ModifierType/Internal.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		Internal = 2,
		/// <summary>
		/// Protected method
		/// </summary>
		[DescriptionResource("SOLMEREN.Tools.Dsl.ModifierType/Protected.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		Protected = 3,
		/// <summary>
		/// Protected Internal method
		/// </summary>
		[DescriptionResource("SOLMEREN.Tools.Dsl.ModifierType/ProtectedInternal.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		ProtectedInternal = 4
	}
	#endregion

	#region ModifierTypeDecl
	/// <summary>
	/// Creates class/interface modifier types.
	/// </summary>
	[CLSCompliant(true)]
	public enum ModifierTypeDecl
		: global::System.Int32
	{
		/// <summary>
		/// Public class/interface
		/// </summary>
		[DescriptionResource("SOLMEREN.Tools.Dsl.ModifierTypeDecl/Public.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		Public = 0,
		/// <summary>
		/// Private class/interface
		/// </summary>
		[DescriptionResource("SOLMEREN.Tools.Dsl.ModifierTypeDecl/Private.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		Private = 1,
		/// <summary>
		/// Internal class/interface
		/// </summary>
		[DescriptionResource("SOLMEREN.Tools.Dsl.ModifierTypeDecl/Internal.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		Internal = 2
	}
	#endregion
}
#pragma warning restore 679, 1591
