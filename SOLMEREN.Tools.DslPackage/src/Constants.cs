namespace SOLMEREN.Tools.DslPackage
{
	using System;
	using System.ComponentModel.Design;


	internal static class Constants
	{
		#region Constants
		public const string DesignerFileExtension = "solmeren";
		
		/// <summary> 
		///   The name of the product in VS Help/About. 
		/// </summary>
		public const string ProductName = "SOLMEREN Tools";
		
		/// <summary> 
		///   The name of the company in VS Help/About.
		/// </summary>
		public const string CompanyName = "Contoso Labs";
		
		/// <summary> 
		///   The version of the product in VS Help/About.
		/// </summary>
		public const string ProductVersion = "1.0.0.0";
		
		/// <summary>
		///   DSL Package Guid
		/// </summary>
		public const string SOLMERENToolsPackageId = "b34a8218-c11f-47a8-a386-1afce7b70249";

		/// <summary>
		///   DSL Editor Factory Guid
		/// </summary>
		public const string SOLMERENToolsEditorFactoryId = "381dde40-5e78-4067-adfa-19dbff86bb39";

		/// <summary>
		///   DSL Model Explorer ToolWindow Guid
		/// </summary>
		public const string SOLMERENToolsModelExplorerToolWindowId = "0b0be056-f82f-42b0-bc6a-1fc48072b73b";

		/// <summary>
		///   DSL Command Set Guid
		/// </summary>
		public const string SOLMERENToolsCommandSetId 		= "e5111362-177c-40b1-8cde-5e9ee3891bf9";

		#endregion

		#region Diagram Context Menu Command Ids 
		
		/// <summary>
		///   SOLMERENTools Diagram Menu GroupId: 0x00010000
		/// </summary>
		public static readonly CommandID SOLMERENToolsDiagramMenu = new CommandID(new Guid(SOLMERENToolsCommandSetId), 0x00010000);		
		
		/// <summary>
		///   SOLMERENTools Explorer Menu GroupId: 0x00010001
		/// </summary>
		public static readonly CommandID SOLMERENToolsExplorerMenu = new CommandID(new Guid(SOLMERENToolsCommandSetId), 0x00010001);
		
		#endregion
		
		#region Explorer Context Menu Command Ids 
		/// <summary>
		///   View Explorer Gestalt Command Id 0x0001
		/// </summary>
		public static readonly CommandID ViewSOLMERENToolsExplorerCommand = new CommandID(new Guid(SOLMERENToolsCommandSetId), (int)0x0001);

		#endregion
	}
}
