/*
 * Drives the player character. Each Update checks for ground with a box overlap, reads keyboard
 * axes and jump keys, and passes the previous frame's input to Mover. Mover smooths horizontal
 * velocity, flips the sprite, performs ground and extra jumps, handles crouching and alternates
 * footstep sounds. A timed boost swaps the movement speed and also keeps Mover running while
 * sePuedeMover is false. The public estaRalentizado flag makes Desaceleracion override horizontal
 * speed until its timer runs out. Trigger contacts end the level or count bacteria, saving the
 * count to PlayerPrefs before any scene load, and falling below y = -10 returns the character to
 * the last checkpoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Adela : MonoBehaviour
{
    private Rigidbody2D rig;
    /// <summary>
    /// Smoothing state that SmoothDamp reads and updates between calls; it is not the target speed.
    /// </summary>
    private Vector3 velocidad = Vector3.zero;
    /// <summary>
    /// Lets Girar flip only when input disagrees with the facing, so the character must start
    /// facing right.
    /// </summary>
    private bool mirandoDerecha = true;
    private SpriteRenderer spritePersonaje;
    public Animator animador;
    public bool sePuedeMover = true;
    [SerializeField] private float vida;
    [SerializeField] private float maximoVida;
    [SerializeField] private BarraEnergia barraEnergia;
    [SerializeField] private Vector2 velocidadRebote;
    [SerializeField] private Vector2 velocidadViento;

    [Header("Movimiento")]
    private float movimientoHorizontal = 0f;
    [SerializeField] private float velocidadPersonaje;
    [Range(0, 0.3f)][SerializeField] private float suavizadoMovimiento;

    [Header("Salto")]
    [SerializeField] private float fuerzaSalto;
    [SerializeField] private LayerMask queEsSuelo;
    [SerializeField] private Transform controladorSuelo;
    [SerializeField] private Vector3 dimensionesCaja;
    [SerializeField] private bool enSuelo;
    private bool salto = false;
    /// <summary>
    /// Air jumps left: refilled from saltosExtra whenever grounded, and reduced by one for each
    /// jump taken off the ground.
    /// </summary>
    [SerializeField] private int saltosExtraRestantes;
    [SerializeField] private int saltosExtra;
    private Vector3 ultimaPosicionSegura;

    [Header("Animacion")]
    Animator anim;

    [Header("Ralentizado")]
    public float velocidadRalentizada;
    public bool estaRalentizado = false;
    /// <summary>
    /// Seconds of slowdown left. It counts down only while estaRalentizado is true and is reset to
    /// 4 when it reaches zero.
    /// </summary>
    public float tiempoRalentizado;

    [Header("Agacharse")]
    [SerializeField] private Transform controladorTecho;
    [SerializeField] private float radioTecho;
    [SerializeField] private float multiplicadorVelocidadAgachado;
    [SerializeField] public Collider2D colisionadorAgachado;
    private bool estabaAgachado = false;
    private bool agachar = false;
    public Vector2 input;
    
    [Header("Booster")]
    [SerializeField] private float velMovBase;
    [SerializeField] private float velBoost;
    [SerializeField] public float duracionBoost;
    /// <summary>
    /// Starts true in code, so a boost runs from the first frame unless the scene sets it false.
    /// </summary>
    public bool boostActivado = true;
    /// <summary>
    /// Copy of the inspector boost duration taken in Start, used to refill duracionBoost after each
    /// boost.
    /// </summary>
    private float tiempoActualSprint;
    private bool estaCorriendo = false;

    public int bacterias;
    private float xInicial;
    private float yInicial;

    private void Start() {
        bacterias = 0;
        rig = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spritePersonaje = GetComponent<SpriteRenderer>();
        xInicial = transform.position.x;
        yInicial = transform.position.y;
        tiempoActualSprint = duracionBoost;
    }

    void Update(){
        enSuelo = Physics2D.OverlapBox(controladorSuelo.position, dimensionesCaja, 0f, queEsSuelo);
        anim.SetBool("enSuelo", enSuelo);
        anim.SetBool("Agachar", estabaAgachado);

        // Mover runs before this frame's input is read below, so a key press acts one frame later.
        // With control lost and no boost, salto stays set until movement resumes.
        if (sePuedeMover || boostActivado)
        {
            // The speed is scaled by the fixed time step, so a speed of 400 with a step of 0.02
            // targets 8 units per second.
            Mover(movimientoHorizontal * Time.fixedDeltaTime, salto, agachar);
            salto = false;
        }
        if (enSuelo){
            saltosExtraRestantes = saltosExtra;
        }

        if (transform.position.y < -10f){
            CaidaAlVacio();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space)){
            salto = true;
        }

        // Desaceleracion runs after Mover, so its direct velocity replaces the smoothed value for
        // this frame.
        if (estaRalentizado)
        {
            Desaceleracion();
            tiempoRalentizado -= Time.deltaTime;

        }
        if (tiempoRalentizado <= 0)
        {
            estaRalentizado = false;
            tiempoRalentizado = 4f;
        }

        input.y = Input.GetAxisRaw("Vertical");
        // While a jump is pending, the crouch state keeps its previous value.
        if(!salto){
            if(input.y < 0)
            {
                agachar = true;
            }
            else
            {
               agachar = false;
            }
        }        
        // Kept to detect the frame where horizontal input drops to zero, which fires the Frenar
        // trigger.
        var movimientoAnteriorHorizontal = movimientoHorizontal;
        input.x = Input.GetAxisRaw("Horizontal");
        input.y = Input.GetAxisRaw("Vertical");
        anim.SetFloat("VelocidadY", rig.velocity.y);
        // Cuando se apriete D si o si va a ser 1, si se toca A va ser -1, cuando se deje de apretar D va ser 0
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

        if (movimientoAnteriorHorizontal != 0 && movimientoHorizontal == 0)
        {
            anim.SetTrigger("Frenar");
        }

        // During a boost the speed is velBoost and duracionBoost counts down. At zero the base
        // speed returns and duracionBoost is refilled to the inspector value.
        if (boostActivado)
        {
            velocidadPersonaje = velBoost;
            estaCorriendo = true;
            duracionBoost -= Time.deltaTime;
        }
        if(duracionBoost <=0)
        {
            boostActivado = false;
            estaCorriendo = false;
            velocidadPersonaje = velMovBase;
            duracionBoost = tiempoActualSprint;
        }

    }

    /// <summary>
    /// A step sound plays only when more than intervaloSonidoPasos seconds have passed, and the two
    /// clips alternate; the slowed set below does the same every 0.6 seconds.
    /// </summary>
    private bool reproducirSonido1 = true;
    private float intervaloSonidoPasos = 0.2f;
    private float tiempoUltimoSonido = 0f;

    private bool reproducirSonido1Ralentizado = true;
    private float intervaloSonidoPasosRalentizado = 0.6f;
    private float tiempoUltimoSonidoRalentizado = 0f;

    /// <summary>
    /// Takes a horizontal target already scaled by speed and time step, plus jump and crouch
    /// requests, and applies one frame of motion.
    /// </summary>
    private void Mover(float mover, bool salto, bool agachar)
    {

        if (agachar)
        {
            mover = 0f;
        }

        Vector3 objetivo = new Vector2(mover, rig.velocity.y);
        // Only x is eased toward mover. The current vertical velocity is passed through, so
        // gravity and jumps are left untouched.
        rig.velocity = Vector3.SmoothDamp(rig.velocity, objetivo, ref velocidad, suavizadoMovimiento);

        // Zero input keeps the current facing; only an opposite direction flips.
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
            objetivo = new Vector2(mover * velBoost, rig.velocity.y);
        }
        else
        {
            objetivo = new Vector2(mover * velocidadPersonaje, rig.velocity.y);
        }

        // A grounded jump costs nothing, and each air jump spends one. With saltosExtra = 1 the
        // character gets one air jump before landing refills it.
        if (salto){
            if (enSuelo)
                Salto();
            else if (salto && saltosExtraRestantes > 0){
                Salto();
                saltosExtraRestantes--;
            }
        }

        if(!agachar)
        {
            // A ceiling overlap forces a crouch even without down input, so the character cannot
            // stand up under a low ceiling.
            if(Physics2D.OverlapCircle(controladorTecho.position, radioTecho, queEsSuelo))
            {
                agachar = true;
            }
        }
        if(agachar)
        {
            if(!estabaAgachado)
            {
                estabaAgachado = true;
            }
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

        // The two footstep branches are exclusive on estaRalentizado, and each keeps its own timer
        // and alternation.
        if (Mathf.Abs(mover) > 0.01f && enSuelo && !estaRalentizado)
        {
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
                reproducirSonido1 = !reproducirSonido1;
            }
        }

        if (Mathf.Abs(mover) > 0.01f && enSuelo && estaRalentizado)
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
                reproducirSonido1Ralentizado = !reproducirSonido1Ralentizado;
            }
        }
    }

    /// <summary>
    /// Mirrors the character by negating localScale.x, which also mirrors its children.
    /// </summary>
    void Girar()
    {
        mirandoDerecha = !mirandoDerecha;
        Vector3 escala = transform.localScale;
        escala.x *= -1;
        transform.localScale = escala;
    }

    /// <summary>
    /// Sets velocity to (0, fuerzaSalto), so horizontal speed drops to zero on take-off and
    /// SmoothDamp rebuilds it. It clears the salto field, not Mover's parameter.
    /// </summary>
    void Salto()
    {
        ControladorSonido.Instance.EjecutarSonido(sonidoSalto, false);
        rig.velocity = new Vector2(0, fuerzaSalto);
        salto = false;
    }

    [Header("Sonidos")]
    [SerializeField] private AudioClip sonidoSalto;
    [SerializeField] private AudioClip sonidoGana;
    [SerializeField] private AudioClip sonidoPaso1;
    [SerializeField] private AudioClip sonidoPaso2;
    [SerializeField] private AudioClip sonidoPaso1Realentizado;
    [SerializeField] private AudioClip sonidoPaso2Realentizado;
    [SerializeField] private AudioClip sonidoRecogerMuestra; 
    [SerializeField] private AudioClip sonidoAvanzaRapido;

    // Se usa para los golpes
    public void Rebote(Vector2 puntoGolpe)
    {
        // Only puntoGolpe.x is used: velocidadRebote (5, 3) with puntoGolpe.x = 1 gives a velocity
        // of (-5, 3).
        rig.velocity = new Vector2(-velocidadRebote.x * puntoGolpe.x, velocidadRebote.y);
    }
    //Desacelera cuando el personaje esta en el petroleo
    public void Desaceleracion()
    {
        // Raw input with no smoothing: input -1 with velocidadRalentizada 2 gives -2 units per
        // second.
        float input = Input.GetAxisRaw("Horizontal");
        rig.velocity = new Vector2(input * velocidadRalentizada, rig.velocity.y);

    }
    void OnDrawGizmos(){
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(controladorTecho.position, radioTecho);
        Gizmos.DrawWireCube(controladorSuelo.position, dimensionesCaja);
    }
// Cuando el personaje pierde
    public void Perdio(){
        // The count is saved before loading so the next scene can read it.
        PlayerPrefs.SetInt("bacterias",bacterias);
        SceneManager.LoadScene("Perdiste");
    }
    private void OnTriggerEnter2D(Collider2D personaje){
        // The three tags are checked independently. The parameter is the other collider, not this
        // character.
        if (personaje.CompareTag("Final")){
            ControladorSonido.Instance.EjecutarSonido(sonidoGana, false);
            PlayerPrefs.SetInt("bacterias", bacterias);
            SceneManager.LoadScene("PasarNivel");
        }
        if (personaje.CompareTag("FinalGanaste")){
            ControladorSonido.Instance.EjecutarSonido(sonidoGana, false);
            PlayerPrefs.SetInt("bacterias", bacterias);
            SceneManager.LoadScene("PantallaFinalGanaste");
        }
        if (personaje.CompareTag("Bacteria")){
            ControladorSonido.Instance.EjecutarSonido(sonidoRecogerMuestra, false);
            bacterias++;
        }

    }
    //Cuando se cae del mapa, vuelve a la ultima plataforma
    private void CaidaAlVacio(){

        // Needs a ControladorPuntosDeControl instance in the scene.
        Vector3 ultimoPuntoControl = ControladorPuntosDeControl.Instance.GetUltimoPuntoControlPosition();
        transform.position = ultimoPuntoControl;
    }

    public bool haIniciado;
    

}
