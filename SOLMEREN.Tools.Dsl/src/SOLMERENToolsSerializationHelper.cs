/*
 * Supplies one shared serialization helper for the modelling language. It is created lazily the
 * first time Instance is read, and otherwise relies entirely on the inherited base behaviour.
 */
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Msagl = Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
// NOTE: Add additional using statements here if you need to access types like EnvironmentHelper provided in the additional source files.

namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// Serialization helper class.  User code is allowed to modify this class
	/// by adding strong typed Get/Set methods for custom properties and changing
	/// the visibility and default-value of serialized properties.
	/// </summary>
	public sealed class SOLMERENToolsSerializationHelper : SOLMERENToolsSerializationHelperBase
	{
		/// <summary>
		/// Singleton property that can be re-initialized by user code.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static public SOLMERENToolsSerializationHelper Instance
		{
			[DebuggerStepThrough]
			get
			{
				// The first read builds the helper, and every later read returns that same object,
				// because nothing here resets the field.
				if (instance == null)
					instance = new SOLMERENToolsSerializationHelper();
				return instance;
			}
		}
		#region Constructors

		/// <summary>
		/// Private, so instances come only from Instance. It adds nothing to the base constructor.
		/// </summary>
		private SOLMERENToolsSerializationHelper()
            : base()
		{
		}

		#endregion

		#region Singleton Instance

		/// <summary>
		/// Backing field for Instance, which stays null until the first read.
		/// </summary>
		static private SOLMERENToolsSerializationHelper instance;

		#endregion
	}
}
