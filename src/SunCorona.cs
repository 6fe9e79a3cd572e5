/*
 * Draws a star's corona as three overlapping particles tinted with one bloom color. Its owner
 * calls UpdateParticles each frame to set opacity and size from the star's screen share. Update
 * advances six noise sources and uses them to vary particle sizes and brightness. It turns one
 * particle forward, one backward and leaves one fixed, then rebuilds the particle mesh.
 */
using UnityEngine;

public class SunCorona : SCParticles
{
    /// <summary>
    /// Opacity ramps linearly from 0 to 1 as the screen share goes from 0.02 to 0.12.
    /// </summary>
    public const float VISIBILITY_MIN = 0.02f;
    public const float VISIBILITY_MAX = 0.12f;

    private const int CORONA_COUNT = 3;
    private const float ROTATION_SPEED = 18f;
    private const int NOISE_COUNT = 6;

    private float mfSize = 1f;
    private float mfSizeVariation;
    private float mfOpacity;
    private float mfRotation;

    private Color mBloomColor = new Color(0.84313726f, 0.21568628f, 0f, 1f);

    private Noise[] maNoise;

    public float sizeVariation = 0.5f;

    public SunCorona()
    {
    }

	protected override void Start()
	{
		base.Start();
        // Set after base.Start, so the base setup runs before the count of 3 is applied.
        particleCount = CORONA_COUNT;

        maNoise = new Noise[NOISE_COUNT];  //some noise for the zoom effect and rotation effect that should always be there
        maNoise[0] = new Noise(0f, 0.2f, 1f);        //size 1
        maNoise[1] = new Noise(0f, 1f, 0.6f);        //size 2
        maNoise[2] = new Noise(0f, 1f, 0.1f);        //rotation size1
        maNoise[3] = new Noise(0f, 1f, 0.1f);        //rotation size2
        maNoise[4] = new Noise(0f, 0.37f, 1f);        //rotation size3
        maNoise[5] = new Noise(0f, 0.24f, 0.2f);      //rotation size4

		AssignMaterial("Materials/Planets/SunCorona");
	}

    protected override void Update()
    {
        base.Update(); 

        //update noise needed for animation
        for (int i = 0; i < NOISE_COUNT; i++)
        {
            float noiseValue;
            // Each noise source moves forward once per frame. The out value is not used; it is
            // read back through valueAt(0).
            maNoise[i].UpdateAndReturnFinished(out noiseValue);
        }

        //update variables based on noise
        float size1 = mfSize + maNoise[0].valueAt(0) * mfSizeVariation;
        // The first two sizes vary around mfSize. The third is scaled by the variation amount
        // itself, so it grows with sizeVariation.
        float size2 = mfSize + maNoise[4].valueAt(0) * mfSizeVariation;
        float size3 = (mfSize * (1.33f + maNoise[1].valueAt(0))) * mfSizeVariation;
        // Each brightness factor peaks at 0.25 (or 0.5 for the third) and falls as the noise
        // magnitude grows.
        float rotSize1 = 0.25f - Mathf.Abs(maNoise[2].valueAt(0));
        float rotSize2 = 0.25f - Mathf.Abs(maNoise[3].valueAt(0));
        float rotSize3 = 0.5f - Mathf.Abs(maNoise[5].valueAt(0));

        // The rotation accumulates without bound, at 18 units per second.
        mfRotation += Time.deltaTime * ROTATION_SPEED;

        //particles changed to the main tick
        particles[0] = new SCParticle(Vector3.zero, mfRotation, size1, new Color(mBloomColor.r * mfOpacity * rotSize1, mBloomColor.g * mfOpacity * rotSize1, mBloomColor.b * mfOpacity * rotSize1, 1));
        // The second particle turns opposite to the first and the third does not turn, which
        // layers the corona's motion.
        particles[1] = new SCParticle(Vector3.zero, -mfRotation, size2, new Color(mBloomColor.r * mfOpacity * rotSize2, mBloomColor.g * mfOpacity * rotSize2, mBloomColor.b * mfOpacity * rotSize2, 1));
        particles[2] = new SCParticle(Vector3.zero, 0f, size3, new Color(mBloomColor.r * mfOpacity * rotSize3, mBloomColor.g * mfOpacity * rotSize3, mBloomColor.b * mfOpacity * rotSize3, 1));

        BuildParticleMesh();
    }

    public void UpdateParticles(float screenPercentage, float size)
    {
        // For example, a screen share of 0.07 gives (0.07 − 0.02) / 0.10 = 0.5. A share at or
        // below 0.02 gives 0 and one at or above 0.12 gives 1.
        mfOpacity = Mathf.Clamp01((screenPercentage - VISIBILITY_MIN) / (VISIBILITY_MAX - VISIBILITY_MIN));
        // Particle size follows the screen share, so the corona keeps a steady size on screen
        // relative to the star.
        mfSize = screenPercentage;
        // With the default sizeVariation of 0.5, the noise can change sizes by up to half the
        // screen share.
        mfSizeVariation = screenPercentage * sizeVariation;
    }
}
