/*
 * Read-only value holding one particle's centre, rotation, size and colour, which
 * SCParticles.BuildParticleMesh expands into the four vertices of a quad.
 */
using UnityEngine;

public struct SCParticle {

	private Vector3 mvPosition;
	private float mfRotation;
	private float mfSize;
	private Color mColor;

	public SCParticle(Vector3 position, float rotation, float size, Color color) {
		mvPosition = position;

		mfRotation = rotation;
		mfSize = size;

		mColor = color;
	}

	public Vector3 position {
		get {
			return mvPosition;
		}
	}

	public float rotation {
		get {
			return mfRotation;
		}
	}

	public float size {
		get {
			return mfSize;
		}
	}

	public Color color {
		get {
			return mColor;
		}
	}

}
