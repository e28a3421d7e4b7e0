/*
 * Tracks which car parts touch this trigger, keeping one flag each for the objects named
 * Drive_Wheel, Wheel_1 and Collider, exposed through public properties.
 */
using UnityEngine;

public class GroundCollision : MonoBehaviour
{
    public bool WheelLIsGrounded { get { return m_WheelLIsGrounded; } set { m_WheelLIsGrounded = value; } }
    public bool WheelRIsGrounded { get { return m_WheelRIsGrounded; } set { m_WheelRIsGrounded = value; } }
    public bool CarIsGrounded { get { return m_CarIsGrounded; } set { m_CarIsGrounded = value; } }

    private bool m_WheelLIsGrounded;
    private bool m_WheelRIsGrounded;
    private bool m_CarIsGrounded;

    /// <summary>
    /// Using stay rather than enter sets a flag again on every physics step while the part remains
    /// inside, so a flag cleared by one exit is restored while another matching collider still
    /// overlaps.
    /// </summary>
    public void OnTriggerStay2D(Collider2D other)
    {
        string partName = other.gameObject.name;

        if (partName == "Drive_Wheel")
        {
            m_WheelLIsGrounded = true;
        }
        if (partName == "Wheel_1")
        {
            m_WheelRIsGrounded = true;
        }
        if (partName == "Collider")
        {
            m_CarIsGrounded = true;
        }



    }
    public void OnTriggerExit2D(Collider2D other)
    {

        string partName = other.gameObject.name;

        if (partName == "Drive_Wheel")
        {
            m_WheelLIsGrounded = false;
        }
        if (partName == "Wheel_1")
        {
            m_WheelRIsGrounded = false;
        }
        if (partName == "Collider")
        {
            m_CarIsGrounded = false;
        }

    }

}
