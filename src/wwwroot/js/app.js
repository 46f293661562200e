// Fonctions appelées par les composants au travers d'IJSRuntime.

/** Largeur et hauteur de la fenêtre : [width, height]. */
function getScreenDimensions() {
   return [window.innerWidth, window.innerHeight];
}

/** Fait défiler la page jusqu'à l'élément d'identifiant id. */
function scrollToFragment(id) {
   document.getElementById(id)?.scrollIntoView();
}

/** Fait défiler la page en douceur jusqu'à l'élément d'identifiant id. */
function scrollToFragmentWithSmooth(id) {
   document.getElementById(id)?.scrollIntoView({ behavior: "smooth", block: "start" });
}

/** Anime l'élément d'identifiant id vers le panier (coin supérieur droit). */
function animateGoToCart(id) {
   const element = document.getElementById(id);
   if (!element) return;
   const rect = element.getBoundingClientRect();
   const flying = element.cloneNode(true);
   Object.assign(flying.style, { position: "fixed", left: rect.left + "px", top: rect.top + "px", width: rect.width + "px", zIndex: 99999, transition: "all 0.8s ease-in", pointerEvents: "none" });
   document.body.appendChild(flying);
   requestAnimationFrame(() => Object.assign(flying.style, { left: (window.innerWidth - 60) + "px", top: "10px", opacity: 0.2, transform: "scale(0.2)" }));
   setTimeout(() => flying.remove(), 900);
}
