/*
 * Drives a pacing enemy: each Update probes for ground just ahead, reverses at ledges, eases
 * horizontal speed toward the target, adds gravity and moves through CharacterController2D.
 * Touching the player's trigger destroys the player and sets Global.dead_player; a player sensed
 * just above instead destroys the enemy, leaving an effect and one to four random bonuses.
 */
using UnityEngine;
using System;

public class PatrolEnemy : MonoBehaviour {
	
	public GameObject newBonus1;
	public GameObject newBonus2;
	
	public  float gravity = -15f;
	public  float runSpeed = 8f;
	public  float groundDamping = 20f;
	public  float inAirDamping = 5f;
	public  float jumpHeight = 3f;
	
	public LayerMask platformMask;
	public LayerMask playerMask;
	
	
	private float normalizedHorizontalSpeed;

	private Puppet2D_GlobalControl _ikHandle;
	private CharacterController2D _controller;
	private Animator _animator;
	public Vector3 _velocity;
	
	
	public GameObject FX;
	
	void Awake(){
		_controller = GetComponent<CharacterController2D>();
		_ikHandle = GetComponent<Puppet2D_GlobalControl>();
		_animator = GetComponent<Animator>();
		
		_animator.Play ( Animator.StringToHash("Begaet"));		
	}

	
	


	
	void OnTriggerEnter2D(Collider2D col){	
		if(col.gameObject.tag == "Player"){			
			Destroy(col.gameObject);
			Global.dead_player = true;
			
		}
		
	}
	
	
	
	
	void Update () {
		
	Vector3 origin = this.transform.position;
		// normalizedHorizontalSpeed is -1, 0 or 1, so the ground probe starts one unit ahead, or
		// directly below before the first turn.
		origin.x += normalizedHorizontalSpeed;
		
		Debug.DrawRay(origin, new Vector2(0, -1), Color.red);
		RaycastHit2D ground = Physics2D.Raycast(origin, new Vector2(0, -1),1f,platformMask);
		if(ground==false){
			
			// With no platform within one unit below the probe, flip and direction toggle
			// together: flip true means moving right (+1).
			if(!_ikHandle.flip){_ikHandle.flip=true; normalizedHorizontalSpeed = 1;} else{_ikHandle.flip=false;normalizedHorizontalSpeed = -1;}}; 
		
		
	
		_velocity = _controller.velocity;
		

		
		if( _controller.isGrounded )
			_velocity.y = 0;

	
		
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?	
	
		
		// Damping scales the per-frame blend, so higher values reach runSpeed faster.
		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
	
		
	

		
		// apply gravity before moving
		_velocity.y += gravity * Time.deltaTime;

		

		_controller.move( _velocity * Time.deltaTime );
		
		
		   Debug.DrawRay(this.transform.position, new Vector2(0,2), Color.red);
		  RaycastHit2D playerAbove = Physics2D.Raycast(this.transform.position, new Vector2(0,1.8f),2f,playerMask);
		 if(playerAbove!=false){
			 
			 gameObject.transform.Translate(0, 0, -400);
			 
			Instantiate (FX,gameObject.transform.position, gameObject.transform.rotation);
			// Integer Range excludes 4, giving 0–3, so one to four bonuses.
			int bonusCount = UnityEngine.Random.Range(0,4)+1;
			
			for(int i=0;i<bonusCount;i++){
				
				int bonusKind = UnityEngine.Random.Range(0,2);
				float offset = UnityEngine.Random.Range(0,6)*0.8f;
				Vector3 pos = gameObject.transform.position;
				// Offsets 0–4.0 in steps of 0.8 place bonuses from x-2.5 to x+1.5; e.g. step 2
				// gives x-0.9.
				pos.x = pos.x - 2.5f + offset;
				
				if(bonusKind==0){					
					
					Instantiate(newBonus2,pos,gameObject.transform.rotation);
				
				}else{				
					Instantiate(newBonus1,pos,gameObject.transform.rotation);				
				}
			
			}
			
			
			
			
			
			Destroy(gameObject);
			 
		}
	}	
}
