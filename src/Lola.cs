/*
 * Controls a swimming-style 2D player. Update checks the ground box, reads the keyboard, runs a
 * timed boost and slowdown and calls Mover, which smooths horizontal velocity, flips the sprite
 * and turns the jump flag into an upward impulse with heavy drag. Up strokes are accepted only
 * below world height 0.14, and the down key in mid-air gives an equal downward impulse. The
 * position is saved while grounded, and falling below y -10 respawns 6 units left of it. Goal and
 * bacteria triggers keep a count written to PlayerPrefs on scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class Lola : MonoBehaviour
{
    private Rigidbody2D rig;
    private SpriteRenderer spritePersonaje;

    [SerializeField] private float vida;
    [SerializeField] private float maximoVida;
    [SerializeField] private BarraEnergia barraEnergia;
    [SerializeField] private Vector2 velocidadRebote;
    [SerializeField] private Vector2 velocidadViento;
    [Header("Movimiento")]
    public bool sePuedeMover = true;
    private float movimientoHorizontal;
    [SerializeField] private float velocidadPersonaje;
    [Range(0f, 0.3f)][SerializeField] private float suavizadoMovimiento;
    /// <summary>
    /// Impulse size for both the upward stroke in Salto and the downward strokes, so this one value
    /// sets both.
    /// </summary>
    [SerializeField] private float fuerzaNado;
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
    [SerializeField] private int saltosExtra;
    /// <summary>
    /// Refreshed on every grounded frame; CaidaAlVacio respawns relative to it.
    /// </summary>
    private Vector3 ultimaPosicionSegura;
    [Header("Animacion")] private Animator anim;
    [Header("Ralentizado")]
    public float velocidadRalentizada;
    public bool estaRalentizado = false;
    /// <summary>
    /// Starts at 0, so the first Update resets it to 2; setting estaRalentizado alone then gives a
    /// 2-second slowdown.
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
    public Vector2 input2;

    [Header("Booster")]
    [SerializeField] private float velMovBase;
    [SerializeField] private float velBoost; 
    [SerializeField] public float duracionBoost;
    /// <summary>
    /// Keeps the starting duracionBoost so each expired boost refills to the full length.
    /// </summary>
    private float tiempoActualSprint;
    private bool estaCorriendo = false;

    public int bacterias = 0;

    /// <summary>
    /// Spawn position captured in Start; Recolocar moves the player back here.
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
    private float tiempoUltimoSonido = 0f;
    private float intervaloSonidoPasos = 0.2f;
    private bool reproducirSonido1 = true;
    private float tiempoUltimoSonidoRalentizado = 0f;
    private float intervaloSonidoPasosRalentizado = 0.6f;
    private bool reproducirSonido1Ralentizado = true;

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
            // Mover acts on the horizontal value and flags stored by the previous Update, since
            // the axes are read further down.
            Mover(movimientoHorizontal * Time.fixedDeltaTime, salto, agachar);
        }

        // Cleared every frame whether or not Mover ran, so a stroke pressed while movement is
        // blocked is dropped.
        salto = false;

        if (enSuelo)
        {
            saltosExtraRestantes = saltosExtra;
            ultimaPosicionSegura = transform.position;
        }


        if (transform.position.y < -10f) // Ajusta el valor -10f según la altura límite del vacío
        {
            CaidaAlVacio();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space))
        {
            // Strokes register only while the player is below y 0.14; above that height the key
            // does nothing.
            if (transform.position.y < 0.14f)
            {
                salto = true;
            }

        }
        //permite bajar si estas en el aire.
        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
            // In mid-air the down key zeroes vertical speed and pushes down by fuerzaNado with
            // drag 10; on the ground it does nothing.
            if (!enSuelo)
            {
                rig.velocity = new Vector2(rig.velocity.x, 0f);
                rig.AddForce(new Vector2(0, -fuerzaNado), ForceMode2D.Impulse);
                rig.drag = 10f;
                ControladorSonido3.Instance.EjecutarSonido(sonidoSalto);
            }
        }
        if (estaRalentizado)
        {
            // Runs after Mover, so this direct velocity write wins over the easing this frame.
            desaceleracion();
            tiempoRalentizado -= Time.deltaTime;
        }

        // Ends a slowdown once the countdown passes zero and refills it to 2 seconds; it also runs
        // when not slowed.
        if (tiempoRalentizado <= 0)
        {
            estaRalentizado = false;
            tiempoRalentizado = 2f;
        }

        input2.y = Input.GetAxisRaw("Vertical");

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

        float velocidadHorizontalAnterior = movimientoHorizontal;
        input2.x = Input.GetAxisRaw("Horizontal");
        input2.y = Input.GetAxisRaw("Vertical");
        // velocidadPersonaje is set by the boost block below, so a speed change takes effect from
        // the next frame.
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
        // Fires the brake animation on the first frame horizontal input drops to zero after
        // movement.
        if (velocidadHorizontalAnterior != 0 && movimientoHorizontal == 0) // Se basa en la velocidad del personaje cuando deja de moverse
        {
            anim.SetTrigger("Frenar");
        }
        anim.SetFloat("VelocidadY2", rig.velocity.y);

         // Que se puede utilizar el boost si el sprint se encuentra activado        
        if (boostActivado)
        {
            // Boost de velocidad, cambia la velocidad actual a la del boost
            velocidadPersonaje = velBoost;
            estaCorriendo = true;
            duracionBoost -= Time.deltaTime;
        }

        // Example: duracionBoost 3 gives about 3 seconds at velBoost, then the timer refills from
        // tiempoActualSprint; a boost set again mid-run keeps the time already left.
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
    /// mover is the scaled horizontal target and crouching forces it to 0. SmoothDamp eases x
    /// toward it and carries over the current vertical speed.
    /// </summary>
    private void Mover(float mover, bool salto, bool agachar)
    {
        if (agachar)
        {
            mover = 0;
        }

        Vector3 velocidadObjetivo = new Vector2(mover, rig.velocity.y);
        rig.velocity = Vector3.SmoothDamp(rig.velocity, velocidadObjetivo, ref velocidad, suavizadoMovimiento);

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

        // A stroke from the ground is free; in the air each spends one of saltosExtraRestantes,
        // refilled to saltosExtra while grounded. Example: saltosExtra 2 allows two strokes before
        // landing, each still limited by the 0.14 height check in Update.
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

                // Runs only on an air stroke frame where agachar and the bajar field are both set.
                if (agachar && bajar)
                {
                    Bajar();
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

        if (Mathf.Abs(mover) > 0.01f && enSuelo && !estaRalentizado)
        {
            // Steps need ground contact and real movement: two clips alternate at most every 0.2
            // seconds, or every 0.6 seconds with the slowed clips.
            if (Time.time - tiempoUltimoSonido > intervaloSonidoPasos)
            {
                if (reproducirSonido1)
                {
                    ControladorSonido3.Instance.EjecutarSonido(sonidoPaso1);
                }
                else
                {
                    ControladorSonido3.Instance.EjecutarSonido(sonidoPaso2);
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
                    ControladorSonido3.Instance.EjecutarSonido(sonidoPaso1Realentizado);
                }
                else
                {
                    ControladorSonido3.Instance.EjecutarSonido(sonidoPaso2Realentizado);
                }

                tiempoUltimoSonidoRalentizado = Time.time;
                reproducirSonido1Ralentizado = !reproducirSonido1Ralentizado; // Alterna entre los dos sonidos
            }
        }
    }

    private void Girar()
    {
        mirandoDerecha = !mirandoDerecha;
        // Negating the x scale mirrors the whole object, including any child objects.
        Vector3 escala = transform.localScale;
        escala.x *= -1;
        transform.localScale = escala;
    }

    /// <summary>
    /// Zeroing vertical speed first makes every stroke give the same lift; the impulse changes
    /// velocity by fuerzaNado divided by mass, e.g. 5 with mass 1 gives 5 units per second up, and
    /// drag 10 then slows it quickly. Horizontal speed is kept.
    /// </summary>
    private void Salto()
    {
        rig.velocity = new Vector2(rig.velocity.x, 0f);
        rig.AddForce(new Vector2(0, fuerzaNado), ForceMode2D.Impulse);
        rig.drag = 10f;
        ControladorSonido3.Instance.EjecutarSonido(sonidoSalto);
        salto = false;

    }

    /// <summary>
    /// Same as Salto with a downward impulse, and it clears bajar after use.
    /// </summary>
    private void Bajar()
    {
        rig.velocity = new Vector2(rig.velocity.x, 0f);
        rig.AddForce(new Vector2(0, -fuerzaNado), ForceMode2D.Impulse);
        rig.drag = 10f;
        bajar = false;
    }

    public void Recolocar()
    {
        this.transform.position = new Vector2 (xInicial, yInicial);
    }

    public void Rebote(Vector2 puntoGolpe)
    {
        // Pushes x opposite to puntoGolpe.x; e.g. velocidadRebote (5, 3) and puntoGolpe (1, 0)
        // give (-5, 3).
        rig.velocity = new Vector2 (-velocidadRebote.x * puntoGolpe.x, velocidadRebote.y);
    }

    /// <summary>
    /// Replaces horizontal velocity with raw input times velocidadRalentizada, skipping the easing
    /// in Mover.
    /// </summary>
    public void desaceleracion()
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

    public void Perdio()
    {
        // Writes the bacteria count to PlayerPrefs before loading Perdiste.
        PlayerPrefs.SetInt("bacterias", bacterias);
        SceneManager.LoadScene("Perdiste");
    }

    /// <summary>
    /// A Final tag stores the count and loads PasarNivel; each entry into a Bacteria-tagged trigger
    /// adds one.
    /// </summary>
    void OnTriggerEnter2D(Collider2D personaje)
    {
        if (personaje.CompareTag("Final"))
        {
            PlayerPrefs.SetInt("bacterias", bacterias);
            SceneManager.LoadScene("PasarNivel");
        }
        if(personaje.CompareTag("Bacteria"))
        {
            bacterias = bacterias + 1;
        }
    }

    /// <summary>
    /// Example: last grounded at (20, 1, 0) gives a respawn at (14, 1, 0).
    /// </summary>
    private void CaidaAlVacio()
    {
        Vector3 posicionReaparicion = ultimaPosicionSegura;
        posicionReaparicion.x -= 6f;
        transform.position = posicionReaparicion;
    }
}
