using System;
using System.Management.Instrumentation;



namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// Composite component class.
	/// </summary>
	[InstrumentationClass(InstrumentationType.Abstract)] 
	public abstract class Composite : Component
	{
		/// <summary>
		/// A composite holds at most twenty children; AddComponent throws once this is reached.
		/// </summary>
		protected const short MAX_COMPONENT = 20;
		/// <summary>
		/// Count of filled slots; only indices below it are visited when publishing or revoking.
		/// </summary>
		protected short numComponents;
		#region WMI properties

			#region --- Components ---

		/// <summary>
		/// Gets Components.
		/// </summary>
		public object[] Components
		{
			get
			{
				return componentArray;
			}
		}
			#endregion

		#endregion
		#region WMI methods
		/// <summary>
		/// The parent is published before its children, so each child appears after the node that
		/// lists it.
		/// </summary>
		public override void PublishComponent(bool publishVal)
		{
			// Publish the instance only if it's not already published
			base.PublishComponent(publishVal);

			// Publish child components recursively
			if(componentArray != null)
			{				
				for (int i = 0; i < this.numComponents; i++)
				{
					this.componentArray[i].PublishComponent(publishVal);
				}
			}
		}

		/// <summary>
		///	revokes component and prepares it to be garbage collected 
		/// </summary>		
		public override void RevokeComponent()
		{
			// Revoke all childen before revoking myself
			if (this.componentArray != null)
			{				
				for(int i = 0; i < this.numComponents; i++)
				{
					this.componentArray[i].RevokeComponent();
                    this.componentArray[i] = null;
				}
			}
			
			// Revoke myself after revoking my children
			base.RevokeComponent ();
			this.componentArray = null;
		}

		#endregion 
		#region WMI fields

			#region --- componentArray ---

        /// <summary>
        /// Created lazily on the first AddComponent, so a composite with no children keeps it null
        /// and the loops skip it.
        /// </summary>
        protected Component[] componentArray;
			#endregion
		#endregion
		public Composite(string compName, uint compNum, Component parentComponent) : base(compName, compNum, parentComponent)
		{
			
		}


		/// <summary>
		/// Null is refused with ArgumentNullException; a twenty-first child throws a plain
		/// Exception.
		/// </summary>
		public virtual void AddComponent(Component component)
		{
			if (component == null )
			{
				throw new ArgumentNullException("component", "Composite.AddComponent: Argument may not be null!");
			}

			if (this.componentArray == null)
			{
				this.componentArray = new Component[MAX_COMPONENT];
			}

			if (this.numComponents < MAX_COMPONENT)
			{	
				this.componentArray[this.numComponents] = component;
				this.numComponents++;
			}
			else
			{
				throw new Exception("Composite.AddComponent: Cannot add since max number of components reached!");
			}
		}
	}
}
