/*
 * Passes a click released over this collider to the parent gizmo, tagged with this object's button
 * type, and does nothing when there is no parent.
 */
using UnityEngine;

namespace CPG_CameraPerspective.Internal
{
	public class CPG_MouseReporter : MonoBehaviour 
	{
		[SerializeField]
		private CPG_CameraPerspectiveGizmo m_parent;
		[SerializeField]
		private CPG_CameraPerspectiveGizmo.EButtonTypes m_type;

		void OnMouseUpAsButton()
		{
			if (m_parent != null)
			{
				m_parent.ReportOnMouseUpAsButton(m_type);
			}
		}
	}
}
