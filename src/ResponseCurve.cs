using UnityEngine;

/// <summary>
/// Response curve: piecewise linear through its points, and the end values beyond them.
/// </summary>
public class ResponseCurve
{
    private float[] m_inputs;
    private float[] m_outputs;

    public void Initialize(float[] inputs, float[] outputs)
    {
        m_inputs = inputs;
        m_outputs = outputs;
    }

    public float GetValue(float x)
    {
        if (x <= m_inputs[0])
        {
            return m_outputs[0];
        }
        for (int i = 1; i < m_inputs.GetLength(0); i++)
        {
            if (x <= m_inputs[i])
            {
                return Mathf.Lerp(m_outputs[i - 1], m_outputs[i], (x - m_inputs[i - 1]) / (m_inputs[i] - m_inputs[i - 1]));
            }
        }
        return m_outputs[m_outputs.GetLength(0) - 1];
    }
}
