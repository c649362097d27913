/*
 * Runs a two-panel screen transition that survives scene loads. While m_bStart is set, Update
 * slides m_gUp and m_gDown toward the closed offsets of ±240 and then loads the stored scene.
 * While m_bEnd is set, it slides them apart to ±750. StartClose or Close begins closing, and Open
 * or Reset begins opening. The collider stays enabled from the start of a close until an opening
 * finishes.
 */
using System;
using UnityEngine;
public class LoadFX : MonoBehaviour
{
	public static LoadFX Instance;
	public int m_nSpeed = 10;
	public GameObject m_gUp;
	public GameObject m_gDown;
	public Collider m_collider;
	private Vector3 m_nUpOffset = new Vector3(0f, 240f, 0f);
	private Vector3 m_nDownOffset = new Vector3(0f, -240f, 0f);
	private Vector3 m_nUpOffset2 = new Vector3(0f, 750f, 0f);
	private Vector3 m_nDownOffset2 = new Vector3(0f, -750f, 0f);
	private bool m_bStart;
	private bool m_bEnd;
	private string m_strFunName;
	private void Awake()
	{
		LoadFX.Instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}
	private void Update()
	{
		if (this.m_bStart)
		{
			// MoveTowards moves m_nSpeed units per frame, not per second. Going from 750 to 240 at
			// speed 10 therefore takes 51 frames.
			this.m_gUp.transform.localPosition = Vector3.MoveTowards(this.m_gUp.transform.localPosition, this.m_nUpOffset, this.m_nSpeed);
			this.m_gDown.transform.localPosition = Vector3.MoveTowards(this.m_gDown.transform.localPosition, this.m_nDownOffset, this.m_nSpeed);
			// Closing only ends when a non-empty scene name is stored. After Close, which stores
			// no name, m_bStart stays on and the panels remain shut.
			if (this.m_gUp.transform.localPosition.y <= this.m_nUpOffset.y + 0.1f && !string.IsNullOrEmpty(this.m_strFunName))
			{
				this.m_bStart = false;
				if (this.m_strFunName != string.Empty)
				{
					Application.LoadLevel(this.m_strFunName);
				}
			}
		}
		if (this.m_bEnd)
		{
			this.m_gUp.transform.localPosition = Vector3.MoveTowards(this.m_gUp.transform.localPosition, this.m_nUpOffset2, this.m_nSpeed);
			this.m_gDown.transform.localPosition = Vector3.MoveTowards(this.m_gDown.transform.localPosition, this.m_nDownOffset2, this.m_nSpeed);
			if (this.m_gUp.transform.localPosition.y >= this.m_nUpOffset2.y - 0.1f)
			{
				this.m_bEnd = false;
				this.m_collider.enabled = false;
			}
		}
	}
	/// <summary>
	/// Ignored while an opening is already running; Open does the same thing without that guard.
	/// </summary>
	public void Reset()
	{
		if (!this.m_bEnd)
		{
			this.m_bStart = false;
			this.m_bEnd = true;
			this.m_strFunName = string.Empty;
		}
	}
	public void StartClose(string functionName)
	{
		if (!this.m_bStart)
		{
			this.m_strFunName = functionName;
			this.m_bStart = true;
			this.m_bEnd = false;
			this.m_collider.enabled = true;
		}
	}
	public void Close()
	{
		this.m_bStart = true;
		this.m_bEnd = false;
		this.m_collider.enabled = true;
	}
	public void Open()
	{
		this.m_bStart = false;
		this.m_bEnd = true;
		this.m_strFunName = string.Empty;
	}
}
