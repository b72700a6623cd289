// Stand-in for UnityEngine.Behaviour (Unity engine API): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if( isEnabled == value )
					return;
				isEnabled = value;
				if( this is MonoBehaviour mb && !destroyed && gameObject != null && gameObject.activeInHierarchy )
					Engine.EnabledChanged( mb );
			}
		}

		internal void SetEnabledSilently( bool value )
		{
			isEnabled = value;
		}

		public bool isActiveAndEnabled
		{
			get { return isEnabled && !destroyed && gameObject != null && gameObject.activeInHierarchy; }
		}
	}
}
