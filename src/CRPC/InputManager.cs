/*
 * Shows short HUD messages on two separate text lines, each with its own timer. A Show call sets
 * the text, turns the line on and replaces that line's remaining time, and Update counts both
 * timers down and hides a line when its time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CRPC
{
    /// <summary>
    /// Shows short messages on the HUD, each for a given number of seconds.
    /// </summary>
    public class InputManager : MonoBehaviour
    {
        public static InputManager INPUT_MANAGER;

        [SerializeField]
        private Text m_GenericInformationText;
        [SerializeField]
        private Text m_SpecialInformationText;

        private float m_GenericCounter;
        private float m_SpecialCounter;

        private void Awake()
        {
            INPUT_MANAGER = this;
        }

        private void Update()
        {
            m_GenericCounter = CountDown(m_GenericInformationText, m_GenericCounter);
            m_SpecialCounter = CountDown(m_SpecialInformationText, m_SpecialCounter);
        }

        public void ShowGenericInformation(string information, float seconds)
        {
            m_GenericCounter = Show(m_GenericInformationText, information, seconds);
        }

        public void ShowSpecialInformation(string information, float seconds)
        {
            m_SpecialCounter = Show(m_SpecialInformationText, information, seconds);
        }

        /// <summary>
        /// Seconds of zero or less leave the line on, because CountDown only acts on a positive
        /// counter.
        /// </summary>
        private static float Show(Text text, string information, float seconds)
        {
            text.text = information;
            text.gameObject.SetActive(true);
            return seconds;
        }

        /// <summary>
        /// Hides the text once its time is over.
        /// </summary>
        private static float CountDown(Text text, float counter)
        {
            // The counter stops at or just below zero, so a line is hidden once and then left
            // alone; at 60 frames a second, 2 seconds last about 120 frames.
            if (counter > 0)
            {
                counter -= Time.deltaTime;
                if (counter <= 0)
                {
                    text.gameObject.SetActive(false);
                }
            }
            return counter;
        }
    }
}
