/*
 * Shows a gear count next to an icon, taken from child tk2dSprite and tk2dTextMesh components.
 * Every change to the count goes through updateVisibility, which hides both visuals while the
 * count is not positive.
 */
using UnityEngine;

public class GearSlot : MonoBehaviour {
		
		private tk2dSprite _icon;
		private tk2dTextMesh _countMesh;
		private int _count;

		// Use this for initialization
		void Start () {

			_icon = GetComponentInChildren<tk2dSprite>();
			_countMesh = GetComponentInChildren<tk2dTextMesh>();
		}

		public void reset() {
			_count = 0;

			updateVisibility();
		}

		public void increaseCount() {
			_count++;
			updateVisibility();
		}

		public int count() {
			return _count;
		}

		/// <summary>
		/// Has no lower bound, so the count can go below zero, and the slot stays hidden while it
		/// does.
		/// </summary>
		public void decreaseCount() {
			_count--;
			updateVisibility();
		}

		public void updateVisibility() {
			// A missing child is skipped, so a slot without text or without an icon still works.
			if(_countMesh) {
				_countMesh.text = _count.ToString();
				_countMesh.renderer.enabled = _count > 0;
			}
			
			if(_icon) {
				_icon.renderer.enabled = _count > 0;
			}
		}
}
