/*
 * Rotates this object about Y between gradosMin and gradosMax with a LeanTween, driven by an
 * offset value from 0 to 1 passed as a string. It also turns screen touches into raycasts that
 * either click the ball or hand the hit point to a PlayMaker FSM. SetCamOffset cancels any running
 * tween before starting a new one. SetSimulateCamOffset nudges the offset by the size of the last
 * jump.
 */
using UnityEngine;

public class CustomHomeSwitchRotateY : MonoBehaviour
{
    private const float MIN_OFFSET_STEP = 0.1f;
    public static Vector3 lastTouchPos;
    public PlayMakerFSM catStatesFSM;
    public float gradosRotacion = 10;
    public float tiempoRotacion = 0.5f;
    public float gradosMin = 0f;
    public float gradosMax = 90;
    public TextMesh touchCoord;

    private float camOffsetFactor = 0.5f;
    private float offsetFactorStep = MIN_OFFSET_STEP; // En caso de rotación directa se intenta rotar por encima de la actual.

    private Vector3 newPosition;
    private GameObject thisGameObject;
    private bool rotateInit = false;
	private LTDescr rotationTween;

	//Primera vez
	void Start () {
		thisGameObject = gameObject;
	}

    /**
     * Determina el nivel de offset de la cámara según el parámetro recibido (valor entre 0 y 1)
     * 1 maximo offset
     * 0.5 offset normal
     * 0 sin offset
     */
    public void SetCamOffset (string offset) {

        if (rotateInit)
		{
			if (rotationTween != null) {
				rotationTween.cancel();
			}
			rotateInit = false;
        }
        
        float camOffset;
        // If parsing fails, camOffset stays 0, so the object turns to gradosMin.
        float.TryParse(offset, out camOffset);
        if (camOffset < 0) camOffset = 0;
        else if (camOffset > 1) camOffset = 1;

        /// Actualizamos factor de incremento por si es una rotación directa (con la mano o código)
        offsetFactorStep = Mathf.Abs(camOffsetFactor - camOffset);
        // The step is the size of the last jump, with a floor of 0.1. For example, going from 0.5
        // to 0.8 gives 0.3, so a RIGHT swipe then asks for 1.1, which is clamped to 1.
        if (offsetFactorStep < MIN_OFFSET_STEP) offsetFactorStep = MIN_OFFSET_STEP;

        camOffsetFactor = camOffset;

        // Linear map from the offset to degrees: with min 0, max 90 and offset 0.5, rY is 45.
        float rY = gradosMin + (gradosMax - gradosMin)*camOffsetFactor;
        rotateInit = true;
		rotationTween = LeanTween.rotateY (thisGameObject, rY, tiempoRotacion).setOnComplete(rotationFinish);
    }

	private void rotationFinish() {
		rotateInit = false;
    }

    // recibe "LEFT" | "RIGHT"
    public void SetSimulateCamOffset(string swipe) {
        if (swipe == "RIGHT")
            SetCamOffset((camOffsetFactor + offsetFactorStep).ToString());
        else if (swipe == "LEFT")
            SetCamOffset((camOffsetFactor - offsetFactorStep).ToString());

    }

    private void SendTouchXY(string xy) {
        
        string[] xy_values = xy.Split(","[0]);

        // Subtracting from Screen.height flips a y measured from the top into Unity's bottom-left
        // screen space.
        Vector3 pos = new Vector3(float.Parse(xy_values[0]),
                                  Screen.height - float.Parse(xy_values[1]),
                                  0);
        if (touchCoord != null) touchCoord.text = "("+pos.x+","+pos.y+")";
        lastTouchPos = pos;
        captureScreenPosition(pos);
    }

    private void captureScreenPosition(Vector3 pos) {
        if (catStatesFSM != null) {
            Ray ray       = Camera.main.ScreenPointToRay(pos);
            RaycastHit hit;
            
            // Only colliders within 10 units of the camera are considered.
            if (Physics.Raycast(ray, out hit, 10f)) {
                if (hit.collider.tag == "Pelota") {
                    // Ha tocado la pelota
                    hit.collider.gameObject.SendMessage("OnMouseDown");
                } else {
                    // The vector is written before the event is sent, so the state handling
                    // CAPTURE_POSITION reads the new point.
                    catStatesFSM.FsmVariables.GetFsmVector3("capturePosition").Value = hit.point;
                    catStatesFSM.SendEvent("CAPTURE_POSITION");
                }
            }
        }
    }
}
