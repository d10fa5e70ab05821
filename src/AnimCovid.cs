/*
 * Gives an object a looping idle motion. It drifts within 0.25 units of its start position, pulses
 * its scale between 0.9 and 1.1, and swings its z rotation between 15 and 165 degrees. Each of the
 * three motions reverses when it passes its bound.
 */
using UnityEngine;

public class AnimCovid : MonoBehaviour {

    public float xMax, yMax, xMin, yMin;
    public float xDir, yDir;
    public float xSpeed, ySpeed;
    public Vector3 scaleMax, scaleMin;
    public float scaleSpeed;
    public float scaleDir;
    public float rotation;
    public float rotationMax,rotationMin;
    public float rotationSpeed;
    public float rotationDir;

    void Start () {

        xMax = transform.position.x + 0.25f;
        xMin = transform.position.x - 0.25f;
        yMax = transform.position.y + 0.25f;
        yMin = transform.position.y - 0.25f;
        xDir = 1;
        yDir = 1;
        xSpeed = 0.1f;
        ySpeed = 0.1f;

        scaleMax = new Vector3(1.1f, 1.1f, 0);
        scaleMin = new Vector3(0.9f, 0.9f, 0);
        scaleSpeed = 0.25f;
        scaleDir = 1;

        rotationMax = 165;
        rotationMin = 15;
        rotationSpeed = 5;
        rotationDir = 1;
    }
	
    
    void Update () {
        //Posição
        if ((transform.position.x >= xMax && xDir == 1) || (transform.position.x <= xMin && xDir == -1)){xDir *= -1;}
        if ((transform.position.y >= yMax && yDir == 1) || (transform.position.y <= yMin && yDir == -1)){yDir *= -1;}
        transform.localPosition += new Vector3(xSpeed * xDir*Time.deltaTime, ySpeed * yDir * Time.deltaTime);
        
        //Tamanho
        if ((transform.localScale.x >= scaleMax.x && scaleDir == 1) || (transform.localScale.x <= scaleMin.x && scaleDir == -1)) { scaleDir *= -1; }
        // The scale check reads only x, and y changes by the same amount; z is left unchanged.
        transform.localScale += new Vector3(scaleSpeed * scaleDir * Time.deltaTime, scaleSpeed * scaleDir * Time.deltaTime);
        
        //Rotação
        if ((transform.eulerAngles.z >= rotationMax && rotationDir == 1) || (transform.eulerAngles.z <= rotationMin && rotationDir == -1)) { rotationDir *= -1; }
        // eulerAngles.z is read in the 0 to 360 range, so an object starting at 0 with direction 1
        // first rotates up toward 165.
        transform.Rotate(0,0, rotationSpeed*rotationDir * Time.deltaTime);
    }
}
