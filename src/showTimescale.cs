/*
 * Writes the current Time.timeScale and fixedDeltaTime into the attached GUIText every frame.
 */
using UnityEngine;

 public class showTimescale : MonoBehaviour
{
      void Start()
      {
            guiText.text = "NULL";
      }
      void Update()
      {
            guiText.text = string.Format("TimeScale = {0}, FixedDeltaTime = {1}", Time.timeScale, Time.fixedDeltaTime);
      }
 }
