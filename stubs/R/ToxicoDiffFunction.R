# Stands in for the ToxicoDiffusion model's R functions (the real model code is not in this project).

# tdRead: the tab-separated data text file, columns animal id, dose, time, response.
tdRead = function(sFile)
{
    d = read.delim(sFile)[, 1:4]
    names(d) = c("ANID", "DOSE", "TIME", "RESP")
    d$G = as.integer(factor(d$DOSE))
    d[order(d$ANID, d$TIME), ]
}

# tdFit: linear fit of response on dose, time and their product.
tdFit = function(d) lm(RESP ~ DOSE * TIME, d)

# tdBoot: refits on animals drawn with replacement, one row of coefficients per draw.
tdBoot = function(d, nRep)
{
    lRows = split(seq_len(nrow(d)), d$ANID)
    t(replicate(nRep, coef(tdFit(d[unlist(sample(lRows, replace = TRUE)), ]))))
}

# tdPlot: draws expr as a PNG into sFile (png reads '%%' in the name as '%').
tdPlot = function(sFile, expr)
{
    png(sFile)
    expr
    invisible(dev.off())
}

# tdLines: one line per animal, coloured by dose group.
tdLines = function(d, y, sMain)
{
    plot(d$TIME, y, col = d$G, xlab = "Time", ylab = "Response", main = sMain)
    for (a in split(cbind(d, y), d$ANID)) lines(a$TIME, a$y, col = a$G[1])
    legend("topleft", levels(factor(d$DOSE)), col = 1:max(d$G), lty = 1, title = "Dose")
}
