/*
 * Animates a flippable piece. Gira toggles it between face-down and turned, Bloquea stops further
 * turns, and Finaliza sends it flying to a random point. In all other frames, Update rocks its
 * rotation slightly back and forth.
 */
using UnityEngine;

using System;


public class ficha : MonoBehaviour {
	
	bool sentido;
	Quaternion inic;
	Quaternion Posgiro;
	bool Girado;
	Vector3 Posini;
	
	bool Girando;
	
	bool Bloqueada;
	
	bool Final;
	
	
	float VelEscape;
	
	Vector3 DestinoFinal;
	
	
	public void Bloquea()
	{
		Bloqueada=true;
		
	}
	
	public void Finaliza()
	{
		VelEscape=UnityEngine.Random.Range(0.5f,3.0f);
		// Integer Range excludes the maximum, so the target x runs from -8 to 7 and z from -5 to
		// 4, at height 11.
		DestinoFinal=new Vector3(UnityEngine.Random.Range(-8,8),11,UnityEngine.Random.Range(-5,5));
		Final=true;
	}
	
	
	void Start () {
		transform.Rotate(new Vector3(0,180,180));
		inic=transform.localRotation;
		
		Girado=false;
		Posini=transform.position;
		
		Girando=false;
		
		Bloqueada=false;
		Final=false;
		
	}
	
	public void Gira()
	{
		if (Bloqueada) return;
		if (Girado)
		{ 	Girado=false;
			Girando=true;
		}
		else
		{
			// These are raw quaternion components, not Euler angles, and Quaternion.Lerp
			// normalises them to a half turn about Y.
			Posgiro.Set(0,180,0,0);

			Vector3 pos=transform.position;
			// The piece is dropped to y -0.15, and Update then eases it back to its start
			// position.
			pos.y= -0.15f;
			transform.position=pos;

			Girado=true;
			Girando=true;
		}
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (Final)
		{
			transform.position= Vector3.Lerp(transform.position,DestinoFinal,VelEscape*Time.deltaTime);
			transform.Rotate(0,0,50.0f*Time.deltaTime);
			return;
		}
		
		if (Girado)
		{
			transform.position =Vector3.Lerp(transform.position,Posini,10.0f*Time.deltaTime);
			transform.localRotation=Quaternion.Lerp(transform.localRotation,Posgiro,0.1f*Time.deltaTime);
		}
		else if (Girando)
		{
			transform.localRotation=Quaternion.Lerp(transform.localRotation,inic,8.0f*Time.deltaTime);
			if (transform.localRotation==inic) Girando=false;
		}
		
		
		// Edits the x component directly at 0.05 per second, so it reaches the ±0.04 bound in
		// about 0.8 s and then reverses.
		if (!Girando)
		{
			Quaternion Pos=transform.localRotation;
			if (sentido==false)
			{
				Pos.x+=0.05f*Time.deltaTime;
				transform.localRotation=Pos;
				
				if (Pos.x>0.04f+inic.x) sentido=true;
			}
			else
			{
				Pos.x-=0.05f*Time.deltaTime;
				transform.localRotation=Pos;
				if (Pos.x<(inic.x)-0.04f) sentido=false;
				
			}
		}
		
		
	}
}
