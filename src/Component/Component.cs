/*
 * Abstract base of every node in the WMI component tree. It holds a name, an ordinal and a parent
 * reference, all set once in the constructor. Publishing sets the instrumentation Published flag,
 * and revoking removes the instance from WMI. Composite overrides both so they also walk its
 * children.
 */
using System.Management.Instrumentation;


namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// Base component class.
	/// </summary>
	[InstrumentationClass(InstrumentationType.Abstract)] 
	public abstract class Component : Instance
	{
		/// <summary>
		/// Null for the root, since ControlFactory.CreateRobotControl passes null as its parent.
		/// </summary>
		protected Component parentComponent;
		protected uint componentNumber;
		#region WMI properties

			#region --- Name ---

		/// <summary>
		/// Gets Name.
		/// </summary>
		public string Name
		{
			get
			{
				return componentName;
			}
		}
			#endregion

			#region --- Ordinal ---

		/// <summary>
		/// Gets Ordinal.
		/// </summary>
		public uint Ordinal
		{
			get
			{
				return componentNumber;
			}
		}
			#endregion

		#endregion
		#region WMI fields

			#region --- componentName ---

		protected string componentName = "";
			#endregion
		#endregion

		#region WMI methods

			#region --- PublishComponent ---

		/// <summary>
		/// Assigns Published only when it differs, so a call with the current state changes
		/// nothing.
		/// </summary>
		public virtual void PublishComponent(bool publishVal)
		{
			// Publish the instance only if it's not already published
			if(this.Published != publishVal)
				this.Published = publishVal;
		}

			#endregion

			#region --- RevokeComponent ---

		/// <summary>
		/// Has no state check, unlike PublishComponent: Instrumentation.Revoke is called on every
		/// call.
		/// </summary>
		public virtual void RevokeComponent()
		{
			// Revoke the instance
			Instrumentation.Revoke(this);
		}
			#endregion

		#endregion
		/// <summary>
		/// compName becomes Name and compNum becomes Ordinal.
		/// </summary>
		public Component(string compName, uint compNum, Component parentComp)
		{
			componentName    = compName;
			componentNumber  = compNum;
			parentComponent = parentComp;
		}
	}
}
