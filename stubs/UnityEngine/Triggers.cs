// Stand-in for the Unity engine: the trigger contacts of the physics step (OnTriggerEnter to both objects when two colliders, one a trigger, come to overlap).
using System.Collections.Generic;
namespace UnityEngine {
	internal static class Triggers {
		static HashSet<KeyValuePair<int, int>> touching = new HashSet<KeyValuePair<int, int>>();

		// Boxes in world space (a BoxCollider's centre and size, scaled; any other collider a point), rotation left out.
		static void Bounds(Collider c, out Vector3 min, out Vector3 max) {
			BoxCollider b = c as BoxCollider;
			Vector3 centre = c.transform.TransformPoint(b != null ? b.center : Vector3.zero);
			Vector3 s = b != null ? Vector3.Scale(b.size, c.transform.lossyScale) * 0.5f : Vector3.zero;
			s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			min = centre - s; max = centre + s;
		}

		// Run after each FixedUpdate: pairs that overlap now and did not before get OnTriggerEnter.
		internal static void Step() {
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in GameObject.SceneObjects())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components) { Collider col = c as Collider; if (col != null && col.enabled && !col.destroyed) all.Add(col); }
			Vector3[] min = new Vector3[all.Count], max = new Vector3[all.Count];
			for (int i = 0; i < all.Count; i++) Bounds(all[i], out min[i], out max[i]);
			HashSet<KeyValuePair<int, int>> now = new HashSet<KeyValuePair<int, int>>();
			List<Collider[]> enter = new List<Collider[]>();
			for (int i = 0; i < all.Count; i++) {
				if (!all[i].isTrigger) continue;
				for (int j = 0; j < all.Count; j++) {
					if (j == i || (all[j].isTrigger && j < i) || all[j].gameObject == all[i].gameObject) continue;
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z) continue;
					KeyValuePair<int, int> pair = new KeyValuePair<int, int>(all[i].GetInstanceID(), all[j].GetInstanceID());
					now.Add(pair);
					if (!touching.Contains(pair)) enter.Add(new[] { all[i], all[j] });
				}
			}
			touching = now;
			foreach (Collider[] p in enter) { Send(p[0], p[1]); Send(p[1], p[0]); }
		}

		static void Send(Collider to, Collider other) {
			if (to.destroyed || other.destroyed || !to.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Messages.Has(c, "OnTriggerEnter")) Messages.Call(c, "OnTriggerEnter", other, true);
		}
	}
}
