/*
 * A UI graphic that builds an empty mesh, so it draws nothing while keeping its rect and raycast
 * target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class Raycast4Response : MaskableGraphic
	{
		protected Raycast4Response()
		{
			// With legacy generation off, the VertexHelper overload of OnPopulateMesh below is the
			// one called.
			base.useLegacyMeshGeneration = false;
		}

		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			toFill.Clear();
		}
	}
}
