/*
 * Controls a 2D platformer player. Each Update checks the ground box and reads the keyboard axes.
 * It also runs a timed speed boost and a timed slowdown, and calls Mover, which smooths horizontal
 * velocity, flips the sprite, handles ground and extra jumps, keeps the player crouched under
 * ceilings and plays alternating footsteps. Mover runs before that frame's input is read, so it
 * acts on the horizontal value, jump flag and crouch flag stored by the previous Update. Triggers
 * count bacteria; reaching the goal stores the count in PlayerPrefs and loads the next scene, and
 * falling below y -10 teleports to the checkpoint held by ControladorPuntosDeControl4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class Adela1 : MonoBehaviour
{
    private Rigidbody2D rig;
    private SpriteRenderer spritePersonaje;
    public Animator animador;
    public CombateJugador4 energia;

    [SerializeField] private float vida;
    [SerializeField] private float maximoVida;
    [SerializeField] private BarraEnergia barraEnergia;
    [SerializeField] private Vector2 velocidadRebote;
    [SerializeField] private Vector2 velocidadViento;
    
    [Header("Movimiento")]
    public bool sePuedeMover = true;
    private float movimientoHorizontal;
    [SerializeField] private float velocidadPersonaje;
    [Range(0f, 0.3f)] [SerializeField] private float suavizadoMovimiento;
    /// <summary>
    /// Damping state for Vector3.SmoothDamp in Mover; it has to persist between calls for the
    /// easing to carry on from frame to frame.
    /// </summary>
    private Vector3 velocidad = Vector3.zero;
    private bool mirandoDerecha = true;

    [Header("Salto")]
    [SerializeField] private float fuerzaSalto;
    [SerializeField] private LayerMask queEsSuelo;
    [SerializeField] private Transform controladorSuelo;
    [SerializeField] private Vector3 dimensionesCaja;
    [SerializeField] private bool enSuelo;
    private bool salto = false;

    [SerializeField] private int saltosExtraRestantes;
    /// <summary>
    /// Air-jump allowance; saltosExtraRestantes is refilled to it on every grounded frame and drops
    /// by one per air jump, so saltosExtra 1 gives one jump in mid-air.
    /// </summary>
    [SerializeField] private int saltosExtra;
    private Vector3 ultimaPosicionSegura;
    [Header("Animacion")] private Animator anim;
    [Header("Ralentizado")]
    public float velocidadRalentizada;
    public bool estaRalentizado = false;
    /// <summary>
    /// Starts at 0, so the first Update resets it to 4; setting estaRalentizado alone then gives a
    /// 4-second slowdown.
    /// </summary>
    public float tiempoRalentizado = 0;

    [Header("Agacharse")]
    [SerializeField] private Transform controladorTecho;
    [SerializeField] private float radioTecho;
    [SerializeField] private float multiplicadorVelocidadAgachado;
    [SerializeField] public Collider2D colisionadorAgachado;
    private bool estabaAgachado = false;
    private bool agachar = false;
    /// <summary>
    /// Starts true, so the level opens boosted for duracionBoost seconds; Mover also runs while it
    /// is true even when sePuedeMover is false.
    /// </summary>
    public bool boostActivado = true;
    public Vector2 input;

    [Header("Booster")]
    [SerializeField] private float velMovBase;
    [SerializeField] private float velBoost; 
    [SerializeField] public float duracionBoost;
    /// <summary>
    /// Holds the starting duracionBoost from Start, so every expired boost refills its countdown to
    /// the full length.
    /// </summary>
    private float tiempoActualSprint;
    private bool estaCorriendo = false;

    public int bacterias = 0;

    private float xInicial, yInicial;

    [Header("Sonidos")]
    [SerializeField] private AudioClip sonidoSalto;
    [SerializeField] private AudioClip sonidoGana;
    [SerializeField] private AudioClip sonidoPaso1;
    [SerializeField] private AudioClip sonidoPaso2;
    [SerializeField] private AudioClip sonidoPaso1Realentizado;
    [SerializeField] private AudioClip sonidoPaso2Realentizado;
    [SerializeField] private AudioClip sonidoRecogerMuestra;
    [SerializeField] private AudioClip sonidoAvanzaRapido;
    private float tiempoUltimoSonido = 0f;
    private float intervaloSonidoPasos = 0.2f;
    private bool reproducirSonido1 = true;
    private float tiempoUltimoSonidoRalentizado = 0f;
    private float intervaloSonidoPasosRalentizado = 0.6f;
    private bool reproducirSonido1Ralentizado = true;
    public bool haIniciado = false;

    void Start()
    {
        bacterias = 0;
        rig = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spritePersonaje = GetComponent<SpriteRenderer>();
        xInicial = this.transform.position.x;
        yInicial = this.transform.position.y;
        tiempoActualSprint = duracionBoost;
    }

    void Update()
    {
        enSuelo = Physics2D.OverlapBox(controladorSuelo.position, dimensionesCaja, 0f, queEsSuelo);
        anim.SetBool("enSuelo", enSuelo);
        anim.SetBool("Agachar", estabaAgachado);

        if (sePuedeMover || boostActivado)
        {
            // movimientoHorizontal, salto and agachar still hold the previous Update's values
            // because input is read further down. salto is cleared only in this branch, so a jump
            // pressed while movement is blocked stays pending until movement is allowed.
            Mover(movimientoHorizontal * Time.fixedDeltaTime, salto, agachar);
            salto = false;
        }

        if (enSuelo)
        {
            saltosExtraRestantes = saltosExtra;
        }
       

        if (transform.position.y < -10f) // Ajusta el valor -10f según la altura límite del vacío
        {
            CaidaAlVacio();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space))
        {
            salto = true;
        }

        // Runs after Mover in the same frame, so the direct velocity write in Desaceleracion
        // overrides the smoothed horizontal speed while slowed.
        if (estaRalentizado)
        {
            Desaceleracion();
            tiempoRalentizado -= Time.deltaTime;
        }

        // Runs even when not slowed: it ends a slowdown once the countdown passes zero and keeps
        // the timer refilled to 4 seconds for the next one.
        if (tiempoRalentizado <= 0)
        {
            estaRalentizado = false;
            tiempoRalentizado = 4f;
        }

        input.y = Input.GetAxisRaw("Vertical");

        // salto is true here only on a frame with a jump key press; on that frame the crouch state
        // keeps its previous value.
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

        float velocidadHorizontalAnterior = movimientoHorizontal;
        input.x = Input.GetAxisRaw("Horizontal");
        input.y = Input.GetAxisRaw("Vertical");
        anim.SetFloat("VelocidadY", rig.velocity.y);
        // velocidadPersonaje is set to velBoost or velMovBase by the boost block below, so a
        // change of speed shows up here from the next frame on.
        movimientoHorizontal = input.x * velocidadPersonaje;

        if (!boostActivado)
        {
            anim.SetFloat("camina", Mathf.Abs(movimientoHorizontal));
            anim.SetBool("boostActivado", false);
        }
        else if (boostActivado)
        {
            anim.SetBool("boostActivado", true);
        }
        if (velocidadHorizontalAnterior != 0 && movimientoHorizontal == 0) // Se basa en la velocidad del personaje cuando deja de moverse
        {
            anim.SetTrigger("Frenar");
        }
        //Booster de velocidad del sprint
        if (boostActivado)
        {
            // Boost de velocidad, cambia la velocidad actual a la del boost
            velocidadPersonaje = velBoost;
            estaCorriendo = true;
            duracionBoost -= Time.deltaTime;
        }

        // When the countdown passes zero the boost ends and the timer refills. Example:
        // duracionBoost 3 gives about 3 seconds at velBoost; setting boostActivado again mid-boost
        // does not extend the time left.
        if (duracionBoost <= 0)
        {
            boostActivado = false;
            estaCorriendo = false;
            velocidadPersonaje = velMovBase;
            duracionBoost = tiempoActualSprint;
        }
    }

    /// <summary>
    /// mover is the already-scaled target, e.g. input 1, velocidadPersonaje 400 and fixedDeltaTime
    /// 0.02 give 8 units per second; crouching forces it to 0. SmoothDamp eases x toward it and
    /// carries over the current vertical speed, so gravity and jumps are left alone.
    /// </summary>
    private void Mover(float mover, bool salto, bool agachar)
    {
        if (agachar)
        {
            mover = 0;
        }
        Vector3 velocidadObjetivo = new Vector2(mover, rig.velocity.y);
        rig.velocity = Vector3.SmoothDamp(rig.velocity, velocidadObjetivo, ref velocidad, suavizadoMovimiento);

        // Facing changes only on a nonzero target, so standing still keeps the last direction.
        if (mover > 0 && !mirandoDerecha)
        {
            Girar();
        }
        else if (mover < 0 && mirandoDerecha)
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

        // A ground jump is free; an air jump needs and spends one of saltosExtraRestantes.
        if (salto)
        {
            if (enSuelo)
            {
                Salto();
            }
            else
            {
                if (salto && saltosExtraRestantes > 0)
                {
                    Salto();
                    saltosExtraRestantes--;
                }
            }
        }

        // With something overhead the player stays crouched even if the down key is released.
        if (!agachar)
        {
            if (Physics2D.OverlapCircle(controladorTecho.position, radioTecho, queEsSuelo))
            {
                agachar = true;
            }
        }

        // Crouching disables colisionadorAgachado and standing re-enables it; estabaAgachado
        // reaches the animator on the next Update.
        if (agachar)
        {
            if (!estabaAgachado)
            {
                estabaAgachado = true;
            }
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

        //Sonidos del personaje
        if (Mathf.Abs(mover) > 0.01f && enSuelo && !estaRalentizado)
        {
            // Steps need ground contact and real movement. This branch alternates two clips at
            // most once every 0.2 seconds; the slowed branch below uses its own clips, timer and
            // 0.6-second gap.
            if (Time.time - tiempoUltimoSonido > intervaloSonidoPasos)
            {
                if (reproducirSonido1)
                {
                    ControladorSonido.Instance.EjecutarSonido(sonidoPaso1, false);
                }
                else
                {
                    ControladorSonido.Instance.EjecutarSonido(sonidoPaso2, false);
                }

                tiempoUltimoSonido = Time.time;
                reproducirSonido1 = !reproducirSonido1; // Alterna entre los dos sonidos
            }
        }
        else if (Mathf.Abs(mover) > 0.01f && enSuelo && estaRalentizado)
        {
            if (Time.time - tiempoUltimoSonidoRalentizado > intervaloSonidoPasosRalentizado)
            {
                if (reproducirSonido1Ralentizado)
                {
                    ControladorSonido.Instance.EjecutarSonido(sonidoPaso1Realentizado, false);
                }
                else
                {
                    ControladorSonido.Instance.EjecutarSonido(sonidoPaso2Realentizado, false);
                }

                tiempoUltimoSonidoRalentizado = Time.time;
                reproducirSonido1Ralentizado = !reproducirSonido1Ralentizado; // Alterna entre los dos sonidos
            }
        }
    }

    /// <summary>
    /// Negating the x scale mirrors the whole object, including any child objects.
    /// </summary>
    private void Girar()
    {
        mirandoDerecha = !mirandoDerecha;
        Vector3 escala = transform.localScale;
        escala.x *= -1;
        transform.localScale = escala;
    }

    /// <summary>
    /// Sets velocity outright: horizontal speed is zeroed at take-off and vertical speed becomes
    /// fuerzaSalto whatever it was, so air jumps match ground jumps.
    /// </summary>
    private void Salto()
    {

        ControladorSonido.Instance.EjecutarSonido(sonidoSalto, false);
        rig.velocity = new Vector2(0f, fuerzaSalto);
        salto = false;
        
    }

    /// <summary>
    /// Pushes x opposite to puntoGolpe.x; e.g. velocidadRebote (5, 3) and puntoGolpe (1, 0) give
    /// velocity (-5, 3).
    /// </summary>
    public void Rebote(Vector2 puntoGolpe)
    {
        rig.velocity = new Vector2(-velocidadRebote.x * puntoGolpe.x, velocidadRebote.y);
    }

   
    /// <summary>
    /// Replaces horizontal velocity with raw input times velocidadRalentizada, skipping the easing
    /// in Mover.
    /// </summary>
    public void Desaceleracion()
    {
        float movimiento = Input.GetAxisRaw("Horizontal");

        // Ajustar la velocidad del personaje según la velocidadRalentizada
        rig.velocity = new Vector2(movimiento * velocidadRalentizada, rig.velocity.y);

    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(controladorTecho.position, radioTecho);
        Gizmos.DrawWireCube(controladorSuelo.position, dimensionesCaja);
    }

    /// <summary>
    /// Writes the bacteria count to PlayerPrefs before the scene load.
    /// </summary>
    public void Perdio()
    {
        PlayerPrefs.SetInt("bacterias", bacterias);
        SceneManager.LoadScene("Perdiste");
    }

    /// <summary>
    /// A Final tag stores the count and loads PasarNivel; each entry into a Bacteria-tagged trigger
    /// adds one to the count.
    /// </summary>
    void OnTriggerEnter2D(Collider2D personaje)
    {
        if (personaje.CompareTag("Final"))
        {
            ControladorSonido.Instance.EjecutarSonido(sonidoGana, false);
            PlayerPrefs.SetInt("bacterias", bacterias);
            SceneManager.LoadScene("PasarNivel");
        }

        if (personaje.CompareTag("Bacteria"))
        {
            ControladorSonido.Instance.EjecutarSonido(sonidoRecogerMuestra, false);
            bacterias = bacterias + 1;
        }
    }

    private void CaidaAlVacio()
    {
        Vector3 ultimoPuntoControl = ControladorPuntosDeControl4.Instance.GetUltimoPuntoControlPosition();
        transform.position = ultimoPuntoControl;
    }
}
