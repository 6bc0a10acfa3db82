/*
 * Drives a 2D platformer character from keyboard axes. Update reads input, sets animator
 * parameters and applies movement, jumps, crouching, slowdown and a timed speed boost. It sends
 * the character back to the last checkpoint when it falls below y = -10. Public fields such as
 * sePuedeMover and estaRalentizado, and the Rebote method, let other code change its state.
 * Touching a Final trigger saves the collected bacteria count to PlayerPrefs before loading the
 * PasarNivel scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PersonajesBase : MonoBehaviour
{
    private Rigidbody2D rig;
    private SpriteRenderer spritePersonaje;

    [SerializeField] private Vector2 velocidadRebote;
    [SerializeField] private Vector2 velocidadViento;

    [Header("Movimiento")]
    private float movimientoHorizontal = 0f;
    [SerializeField] private float velocidadPersonaje;
    [Range(0, 0.3f)] [SerializeField] private float suavizadoMovimiento;
    private Vector3 velocidad = Vector3.zero;
    private bool mirandoDerecha = true;
    public bool sePuedeMover = true;

    [Header("Salto")]
    [SerializeField] private float fuerzaSalto;
    [SerializeField] private LayerMask queEsSuelo;
    [SerializeField] private Transform controladorSuelo;
    [SerializeField] private Vector3 dimensionesCaja;
    [SerializeField] private bool enSuelo;
    private bool salto = false;
    [SerializeField] private int saltosExtraRestantes = 0;
    [SerializeField] private int saltosExtra;
    private Vector3 ultimaPosicionSegura;

    [Header("Animacion")]
    private Animator anim;
    

    [Header("Ralentizado")]
    public float velocidadRalentizada;
    public bool estaRalentizado = false;
    public float tiempoRalentizado;

    [Header("Agacharse")]
    [SerializeField] private Transform controladorTecho;
    [SerializeField] private float radioTecho;
    [SerializeField] private float multiplicadorVelocidadAgachado;
    [SerializeField] public Collider2D colisionadorAgachado;
    private bool estabaAgachado = false;
    private bool agachar;

    public Vector2 input;

    [Header("Booster")]
    [SerializeField] private float velMovBase; //Velocidad base
    [SerializeField] private float velBoost; //velocidad después de activar boost
    /// <summary>
    /// Starts true, so the character begins boosted until duracionBoost runs out.
    /// </summary>
    public bool boostActivado = true;
    [SerializeField] public float duracionBoost;
    /// <summary>
    /// Copy of the inspector duracionBoost taken in Start; it refills the countdown when a boost
    /// ends.
    /// </summary>
    private float tiempoActualSprint;
    private bool estaCorriendo;

    public int bacterias = 0;
    private float xInicial;
    private float yInicial;
    public bool haIniciado = false;
    private bool enPlataformaMovil = false;

    // Start is called before the first frame update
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

    // Update is called once per frame
    void Update()
    {
        // The box at controladorSuelo, tested against the queEsSuelo layers, decides grounding for
        // jumps, extra-jump refills and the animator.
        enSuelo = Physics2D.OverlapBox(controladorSuelo.position, dimensionesCaja, 0, queEsSuelo);
        anim.SetBool("enSuelo", enSuelo);
        anim.SetBool("Agachar", estabaAgachado);

        // Movement also runs while boosted, even if sePuedeMover is false. movimientoHorizontal
        // here still holds last frame's input because it is recomputed further down. A jump
        // flagged by a key press this frame is applied on the next call.
        if (sePuedeMover || boostActivado) 
        {
            Mover(movimientoHorizontal * Time.fixedDeltaTime, salto, agachar);
            salto = false; //Despues de saltar
        }

        if (enSuelo == true) 
        {
            saltosExtraRestantes = saltosExtra;
        }

        if (transform.position.y < -10f) 
        {
            CaidaAlVacio();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) 
        {
            salto = true;
        }
        if (estaRalentizado) 
        {
            // Runs after Mover, so its velocity assignment replaces the smoothed horizontal speed
            // for this frame.
            desaceleracion();
            tiempoRalentizado = tiempoRalentizado - Time.deltaTime;
        }
        // Checked even when not slowed: once the countdown passes zero, the flag clears and the
        // timer refills to 4 seconds for the next slowdown.
        if (tiempoRalentizado <= 0) 
        {
            estaRalentizado = false;
            tiempoRalentizado = 4.0f;
        }

        input.y = Input.GetAxisRaw("Vertical");

        // While a jump is pending the crouch flag keeps its previous value; otherwise any negative
        // vertical axis crouches.
        if (!salto) 
        {
            if (input.y < 0)
            {
                agachar = true;
            }
            else
            {
                agachar = false;
            }
        }

        float movimientoAnteriorHorizontal = movimientoHorizontal;

        input.x = Input.GetAxisRaw("Horizontal");
        input.y = Input.GetAxisRaw("Vertical");

        anim.SetFloat("VelocidadY", rig.velocity.y);
        movimientoHorizontal = input.x * velocidadPersonaje;
        
        if (!boostActivado)
        {
            anim.SetFloat("camina", Mathf.Abs(movimientoHorizontal));
            anim.SetBool("boostActivado", false);
        }
        else if(boostActivado)
        {
            anim.SetBool("boostActivado", true);
        }
        
        // Frenar fires once, on the frame the input drops from non-zero to exactly zero.
        if(movimientoAnteriorHorizontal != 0 && movimientoHorizontal.Equals(0f))
        {
            anim.SetTrigger("Frenar");
        }
        // The boost counts duracionBoost down itself; at zero it resets to the inspector value for
        // the next activation.
        if (boostActivado) 
        {
         velocidadPersonaje = velBoost;
         estaCorriendo = true;
         duracionBoost -= Time.deltaTime;
        }

        if (duracionBoost <= 0f)
        {
            boostActivado = false;
            estaCorriendo = false;
            velocidadPersonaje = velMovBase;
            duracionBoost = tiempoActualSprint;
        }
    }
    private void FixedUpdate()
    {

    }
    /// <summary>
    /// mover arrives already scaled by the fixed time step.
    /// </summary>
    private void Mover(float mover, bool salto, bool agachar) 
    {   
        if (agachar == true)
        {
            // Crouching cancels horizontal input entirely.
            mover = 0;
        }

        Vector3 velocidadObjetivo = new Vector2(mover, rig.velocity.y);
        // SmoothDamp keeps its running state in the velocidad field between calls.
        // suavizadoMovimiento (0 to 0.3) is the smoothing time, and the vertical component is
        // passed through unchanged.
        rig.velocity = Vector3.SmoothDamp(rig.velocity, velocidadObjetivo, ref velocidad, suavizadoMovimiento);

        // Turns only when moving against the current facing.
        if(mover > 0 && !mirandoDerecha)
        {
            Girar();
        }else if(mover < 0 && mirandoDerecha)
        {
            Girar();
        }

        if(estaCorriendo)
        {
            velocidadObjetivo = new Vector2(mover * velBoost, rig.velocity.y);
        }
        else
        {
            velocidadObjetivo = new Vector2(mover * velocidadPersonaje, rig.velocity.y);
        }

        // A grounded jump costs nothing. An airborne one needs and consumes one of
        // saltosExtraRestantes, which Update refills to saltosExtra while grounded.
        if(salto)
        {
            if(enSuelo == true)
            {
                Salto();
            }else if (salto == true && saltosExtraRestantes > 0)
            {
                Salto();
                saltosExtraRestantes--;
            }
        }

        // Anything on the ground layers overlapping the circle at controladorTecho keeps the
        // character crouched, so it stays down under a low ceiling even after down is released.
        if (!agachar) 
        {
            if(Physics2D.OverlapCircle(controladorTecho.position, radioTecho, queEsSuelo)) 
            { 
                agachar = true; 
            }
        }

        if (agachar) 
        {
            if(!estabaAgachado) 
            {
                estabaAgachado = true;
            }

            // Crouching turns off colisionadorAgachado; estabaAgachado feeds the Agachar animator
            // bool on the next Update.
            colisionadorAgachado.enabled = false; 
        } 
        else 
        {
            colisionadorAgachado.enabled = true;
            if(estabaAgachado) 
            {
                estabaAgachado = false;
            }
        }
    }
    private void Girar() 
    {
        mirandoDerecha = !mirandoDerecha;
        Vector3 Escala = transform.localScale;
        // Negating scale.x mirrors the sprite and anything parented under this transform.
        Escala.x *= -1;
        transform.localScale = Escala;
    }
    private void Salto()
    {   
        // Horizontal velocity is zeroed at the moment of the jump; the smoothing in later Mover
        // calls builds it back up.
        rig.velocity = new Vector2(0,fuerzaSalto);
        salto = false;
    }
    public void Rebote(Vector2 puntoGolpe)
    {
        // Example: velocidadRebote (5, 3) and puntoGolpe.x of 1 give a velocity of (-5, 3); a
        // negative x sends the character the other way.
        rig.velocity = new Vector2(-velocidadRebote.x * puntoGolpe.x, velocidadRebote.y);
    }

    public void desaceleracion()
    {
        float movimientoHorizontalRal = Input.GetAxisRaw("Horizontal");
        rig.velocity = new Vector2(movimientoHorizontalRal * velocidadRalentizada, rig.velocity.y);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(controladorTecho.position, radioTecho);
        Gizmos.DrawWireCube(controladorSuelo.position, dimensionesCaja);
    }

    public void Perdio() 
    {
        SceneManager.LoadScene("Perdiste");
    }

    private void OnTriggerEnter2D(Collider2D personaje)
    {
        if(personaje.CompareTag("Final"))
        {
            // pasajeDePuntos reads this key on the score scene.
            PlayerPrefs.SetInt("bacterias", bacterias);
            SceneManager.LoadScene("PasarNivel");
        }

        if (personaje.CompareTag("Bacteria")) 
        { 
            bacterias = bacterias + 1;          
        }
    }

    private void CaidaAlVacio()
    {
        // Uses the checkpoint controller's saved position, which is Vector3.zero when no
        // checkpoint slot is valid.
        Vector3 ultimoPuntoControl = ControladorPuntosDeControl4.Instance.GetUltimoPuntoControlPosition();
        transform.position = ultimoPuntoControl;
    }
} 
