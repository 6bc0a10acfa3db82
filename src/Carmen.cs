/*
 * Drives the level-2 player. Each Update reads keys and axes, checks for ground with a box
 * overlap, and calls Mover to smooth the Rigidbody2D's horizontal speed, flip facing, jump, crouch
 * and play footsteps. Boost and slowdown are timed states that other scripts switch through public
 * fields (boostActivado, estaRalentizado, tiempoRalentizado, sePuedeMover), and Update counts them
 * down and resets them. Trigger contacts count collected items and, at the goal, save that count
 * in PlayerPrefs before loading the next scene; CombateJugador2 calls Rebote and Perdio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Carmen : MonoBehaviour
{
    private Rigidbody2D rig;

    SpriteRenderer spritePersonaje;
    [SerializeField] private float vida, maximoVida;
    [SerializeField] private BarraEnergia barraEnergia;
    [SerializeField] private Vector2 velocidadRebote, velocidadViento;
    
    [Header("Movimiento")]
    private float movimientoHorizontal;
    [SerializeField] private float velocidadPersonaje;
    private Vector3 velocidad = Vector3.zero;
    [Range(0, .3f)][SerializeField] private float suavizadoMovimiento;
    public bool sePuedeMover = true;
    [SerializeField] private float fuerzaNado;

    [Header("Salto")]
    [SerializeField] private float fuerzaSalto;
    [SerializeField] private LayerMask queEsSuelo;
    [SerializeField] private Transform controladorSuelo;
    [SerializeField] private Vector3 dimensionesCaja;
    [SerializeField] private bool enSuelo;
    private bool salto;

    [SerializeField] private int saltosExtraRestantes, saltosExtra;

    private bool mirandoDerecha = true;
    /// <summary>
    /// Refreshed on every grounded frame; CaidaAlVacio respawns from it.
    /// </summary>
    private Vector3 ultimaPosicionSegura;

    [Header("Animacion")]
    private Animator anim;

    [Header("Ralentizado")]
    public float velocidadRalentizada;
    public bool estaRalentizado;
    public float tiempoRalentizado;
    
    [Header("Agacharse")]
    [SerializeField] private Transform controladorTecho;
    [SerializeField] private float radioTecho;
    [SerializeField] private float multiplicadorVelocidadAgachado;
    [SerializeField] public Collider2D colisionadorAgachado;
    private bool estabaAgachado;
    private bool agachar; //Si se esta agachando o no
    /// <summary>
    /// Raw Horizontal and Vertical axes; a negative y means crouch.
    /// </summary>
    public Vector2 input2;
    
    
    [Header("Booster")]
    [SerializeField] private float velMovBase;
    [SerializeField] private float velBoost;

    /// <summary>
    /// Starts true, so a boost runs from scene start until duracionBoost first runs out.
    /// </summary>
    public bool boostActivado = true;
    [SerializeField] public float duracionBoost;
    /// <summary>
    /// Copy of the inspector boost length taken in Start, used to refill duracionBoost after each
    /// boost ends.
    /// </summary>
    private float tiempoActualSprint;
    private bool estaCorriendo;

    public int bacterias;
    /// <summary>
    /// Spawn point captured in Start for Recolocar.
    /// </summary>
    private float xInicial, yInicial;

    private bool bajar;

    [Header("Sonidos")]
    [SerializeField] private AudioClip sonidoSalto;
    [SerializeField] private AudioClip sonidoGana;
    [SerializeField] private AudioClip sonidoPaso1;
    [SerializeField] private AudioClip sonidoPaso2;
    [SerializeField] private AudioClip sonidoPaso1Realentizado;
    [SerializeField] private AudioClip sonidoPaso2Realentizado;
    [SerializeField] private AudioClip sonidoRecogerMuestra;
    [SerializeField] private AudioClip sonidoAvanzaRapido;

    private float intervaloSonidoPasos = 0.2f; // Intervalo entre sonidos de pasos
    private bool reproducirSonido1 = true; // Alterna entre los dos sonidos de pasos
    private float intervaloSonidoPasosRalentizado = 0.6f; // Intervalo entre sonidos de pasos
    private bool reproducirSonido1Ralentizado = true; // Alterna entre los dos sonidos de pasos
    private float tiempoUltimoSonido;
    private float tiempoUltimoSonidoRalentizado;

    void Start()
    {
        bacterias = 0;
        rig = GetComponent<Rigidbody2D>(); 
        anim = GetComponent<Animator>();
        spritePersonaje = GetComponent<SpriteRenderer>();

        xInicial = transform.position.x;
        yInicial = transform.position.y;
        tiempoActualSprint = duracionBoost;
    }

    void Update()
    {
        // Any collider on a queEsSuelo layer inside the box at controladorSuelo counts as ground.
        enSuelo = Physics2D.OverlapBox(controladorSuelo.position, dimensionesCaja, 0f, queEsSuelo);

        anim.SetBool("enSuelo", enSuelo);
        anim.SetBool("Agachar", estabaAgachado);

        // An active boost keeps movement on even while CombateJugador2 has set sePuedeMover false.
        if(sePuedeMover || boostActivado)
        {
            // Example: Horizontal 1 and velocidadPersonaje 400 with the default fixed step of 0.02
            // give a target x velocity of 8.
            Mover(movimientoHorizontal * Time.fixedDeltaTime, salto, agachar);
        }

        // Clears the jump request after Mover has used it; the key check below can set it again,
        // so a press is applied on the next frame.
        salto = false;

        if (enSuelo)
        {
            // Landing refills the air jumps.
            saltosExtraRestantes = saltosExtra;
            ultimaPosicionSegura = transform.position; 
        }
        
        // Below y = -10 counts as falling out of the level.
        if (transform.position.y < -10f)
        {
            CaidaAlVacio();
        }
        
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space))
        {
            // A jump is only requested while the player is below this height; Mover then picks a
            // ground jump or an air jump.
            if (transform.position.y < 0.14f)
            {
                salto = true;
            }
        }

        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
            if (!enSuelo)
            {
                // Zeroing vertical speed first makes the downward push the same whatever the
                // previous fall speed; the drag of 10 then damps the motion.
                rig.velocity = new Vector2(rig.velocity.x, 0f);
                rig.AddForce(new Vector2(0f, -fuerzaNado), ForceMode2D.Force);
                rig.drag = 10f;
                ControladorSonido2.Instance.EjecutarSonido(sonidoSalto, false);

            }
        }

        // While the player is slowed, desaceleracion overwrites the horizontal velocity every
        // frame and the timer counts down.
        if(estaRalentizado == true)
        {
            desaceleracion();
            tiempoRalentizado -= Time.deltaTime;
        }

        // When the timer reaches zero, the slowdown ends and the timer goes back to 2 seconds.
        if (tiempoRalentizado <= 0)
        {
            estaRalentizado = false;
            tiempoRalentizado = 2;

        }
        input2.y = Input.GetAxisRaw("Vertical");

        // Crouch is only updated on frames without a pending jump.
        if (!salto)
        {
        
            if (input2.y < 0)
            {
                agachar = true;
            }
            else
            {
                agachar = false;
            }
        
        }

        float movimientoAnteriorHorizontal = movimientoHorizontal;
        input2.x = Input.GetAxisRaw("Horizontal");
        input2.y = Input.GetAxisRaw("Vertical");
        movimientoHorizontal = input2.x * velocidadPersonaje;
        if (!boostActivado)
        {
            anim.SetFloat("camina", Mathf.Abs(movimientoHorizontal));
            anim.SetBool("boostActivado", false);
        }
        else if (boostActivado)
        {
            anim.SetBool("boostActivado", true);
        }

        // Frenar fires on the frame horizontal input drops from non-zero to zero.
        if (movimientoAnteriorHorizontal != 0f && movimientoHorizontal == 0)
        {
            anim.SetTrigger("Frenar");
        }

        anim.SetFloat("VelocidadY2", rig.velocity.y);

         // Example: with duracionBoost 3, the boost ends after about 3 seconds. Speed then returns
         // to velMovBase and duracionBoost is refilled from tiempoActualSprint.
         if (boostActivado)
        {
            velocidadPersonaje = velBoost;
            estaCorriendo = true;
            duracionBoost -= Time.deltaTime;
        }

        if (duracionBoost <= 0)
        {
            boostActivado = false;
            estaCorriendo = false;
            velocidadPersonaje = velMovBase;
            duracionBoost = tiempoActualSprint;
        }

        
    }

    void FixedUpdate()
    {
       
       
    }
    
    /// <summary>
    /// Applies one frame of movement. It smooths horizontal velocity toward mover while keeping
    /// vertical velocity, flips facing when the sign disagrees, and handles ground and air jumps.
    /// It also forces a crouch under a ceiling, toggles the crouch collider and plays alternating
    /// footsteps at the normal or slowed rate.
    /// </summary>
    private void Mover(float mover, bool salto, bool agachar)
    {
        if (agachar) 
        { 
            // Crouching stops horizontal movement.
            mover = 0f;
        }
        
        Vector3 velocidadObjetivo = new Vector2(mover, rig.velocity.y);
        // SmoothDamp keeps its running rate of change in velocidad, so that field must persist
        // between calls; suavizadoMovimiento is roughly the time it takes to reach the target.
        rig.velocity = Vector3.SmoothDamp(rig.velocity, velocidadObjetivo, ref velocidad, suavizadoMovimiento);
        
        if (mover > 0 && !mirandoDerecha)
        {
            Girar();
        }
        
        else if(mover < 0 && mirandoDerecha)
        {
            Girar();
        }

        
        if (estaCorriendo)
        {
            velocidadObjetivo = new Vector2(mover * velBoost, rig.velocity.y);
            
        }
        else
        {
            velocidadObjetivo = new Vector2(mover * velocidadPersonaje, rig.velocity.y);
        }

        
        
        if (salto)  
        {
            if (enSuelo)
            {
                
                Salto();
                
            }
            else
            {
                // Each air jump spends one of saltosExtraRestantes; with saltosExtra 1 the player
                // gets one air jump per landing.
                if (salto && saltosExtraRestantes > 0)
                {
                    Salto();
                    saltosExtraRestantes--;
                }

                if (agachar && bajar)
                {
                    Bajar();
                
                
                }
            }
        }
       
        if (!agachar)
        {

            // A ceiling overlap keeps the player crouched even after the crouch input is released.
            if (Physics2D.OverlapCircle(controladorTecho.position, radioTecho, queEsSuelo))
            {
                agachar = true;
            }
        }
       
        if (agachar)
        {
            
            if (!estabaAgachado)
            {
                estabaAgachado = true;
            }
           
            // The collider is disabled while crouched and re-enabled when standing.
            colisionadorAgachado.enabled = false;
        }
        else
        {
           
            colisionadorAgachado.enabled = true;

            if (estabaAgachado)
            {
                

                estabaAgachado = false;
            }
        }
        
        // Normal footsteps play at most every 0.2 s, alternating the two clips; the slowed branch
        // below uses 0.6 s with its own clips and timer.
        if (Mathf.Abs(mover) > 0.01f && enSuelo && !estaRalentizado && Time.time - tiempoUltimoSonido > intervaloSonidoPasos)
        {
            if (reproducirSonido1)
            {
                ControladorSonido2.Instance.EjecutarSonido(sonidoPaso1, false);
            }
            else
            {
                ControladorSonido2.Instance.EjecutarSonido(sonidoPaso2, false);
            }
            tiempoUltimoSonido = Time.time;
            reproducirSonido1 = !reproducirSonido1; 
        }

        if (Mathf.Abs(mover) > 0.01f && enSuelo && estaRalentizado && Time.time - tiempoUltimoSonidoRalentizado > intervaloSonidoPasosRalentizado)
        {
            if (reproducirSonido1Ralentizado)
            {
                ControladorSonido2.Instance.EjecutarSonido(sonidoPaso1Realentizado, false);
            }
            else
            {
                ControladorSonido2.Instance.EjecutarSonido(sonidoPaso2Realentizado, false);
            }
            tiempoUltimoSonidoRalentizado = Time.time;
            reproducirSonido1Ralentizado = !reproducirSonido1Ralentizado; 
        }
    }
        
    void Girar()
    {
        // Facing is a mirrored x scale, so child objects flip as well.
        mirandoDerecha = !mirandoDerecha;
        Vector3 escala = transform.localScale;
        escala.x *= -1;
        transform.localScale = escala;
    }

    /// <summary>
    /// Zeroes vertical speed and applies fuerzaNado upward as a one-frame force; drag is only ever
    /// set to 10 in this class, never lowered again.
    /// </summary>
    void Salto()
    {
        rig.velocity = new Vector2(rig.velocity.x, 0f);
        rig.AddForce(new Vector2(0f, fuerzaNado), ForceMode2D.Force);
        rig.drag = 10f;
        ControladorSonido2.Instance.EjecutarSonido(sonidoSalto, false);
        
        salto = false;
    }

    void Bajar()
    {
        rig.velocity = new Vector2(rig.velocity.x, 0f);
        rig.AddForce(new Vector2(0f, -fuerzaNado), ForceMode2D.Force);
        rig.drag = 10f;
        bajar = false;
    }

    public void Recolocar()
    {
        transform.position = new Vector2(xInicial, yInicial);
    }

    

    /// <summary>
    /// The horizontal bounce goes against the sign of puntoGolpe.x: velocidadRebote (5, 3) with
    /// puntoGolpe (-1, 0) gives a velocity of (5, 3). Vertical speed ignores puntoGolpe.
    /// </summary>
    public void Rebote(Vector2 puntoGolpe)
    {
        rig.velocity = new Vector2(-velocidadRebote.x * puntoGolpe.x, velocidadRebote.y);
    }
    
    public void desaceleracion()
    {
        // Slowed speed follows raw input directly: input -1 with velocidadRalentizada 2 gives an x
        // velocity of -2.
        float input = Input.GetAxisRaw("Horizontal");
        rig.velocity = new Vector2(input* velocidadRalentizada, rig.velocity.y);
        
    }

    /// <summary>
    /// Draws the ceiling circle and ground box used by the overlap checks, for tuning in the
    /// editor.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(controladorTecho.position, radioTecho);
        Gizmos.DrawWireCube(controladorSuelo.position, dimensionesCaja);
    }

    public void Perdio()
    {
        // Stores the collected count under "bacterias" so the next scene can read it.
        PlayerPrefs.SetInt("bacterias", bacterias);

        SceneManager.LoadScene("Perdiste");
    }

    void OnTriggerEnter2D(Collider2D personaje)
    {
        if (personaje.CompareTag("Final"))
        {
           
            PlayerPrefs.SetInt("bacterias", bacterias);

           
            SceneManager.LoadScene("PasarNivel");
        }
        // Each Bacteria trigger entered adds one; the collider is not removed here.
        if (personaje.CompareTag("Bacteria"))
        {
            
            bacterias++;
        }
    }

    
    private void CaidaAlVacio()
    {
       
        // Respawns 6 units to the left of the last grounded position.
        Vector3 posicionReaparicion = ultimaPosicionSegura;
        posicionReaparicion.x -= 6f; 
        transform.position = posicionReaparicion;
    }
 
}
