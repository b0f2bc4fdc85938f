/*
 * Picks a random local x and y for the object, using half its collider width as a margin so it
 * stays within roughly 0–7.8 across and 0–3 up.
 */
using UnityEngine;

class BullEyePlace
{
    public void setRandomPos(GameObject bullyEye)
    {
        float halfXSize = bullyEye.GetComponentInChildren<Collider>().bounds.size.x / 2;

        float posX = UnityEngine.Random.Range(halfXSize + 0.1f, 7.8f - halfXSize - 0.1f);
        float posY = UnityEngine.Random.Range(halfXSize, 3f - halfXSize);
        posY = Mathf.Max(posY, halfXSize + 0.1f);

        bullyEye.transform.localPosition = new Vector3(posX, posY, bullyEye.transform.localPosition.z);
    }
}
